/*
 * Manages the stored sign-in data for Facebook Ads accounts and runs the device-code login against
 * the Graph endpoints. All methods share one static dictionary that is loaded lazily from a file
 * named by a string-table entry. An account's access token is stored under its own key, and its
 * expiry, refresh token and one more value are stored under that key plus one of three suffixes. A
 * leading '*' marks the single template account, and the lookups try both the bare and the starred
 * key. The login returns a token dictionary, and SetTokens then encrypts it, stores it and saves
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PririTia.aeCore;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// Static-only holder: every store method first calls Initialize when ConnectorIdentity is
    /// still null, so the first call from any of them loads the file.
    /// </summary>
    internal class aeFacebookAdsLogin
    {
        /// <summary>
        /// The same three suffixes that SetTokens appends to an account key, so entries ending in
        /// them are auxiliary values rather than accounts.
        /// </summary>
        static List<string> DomainsToIgnore { get; set; }

        /// <summary>
        /// Sets the identity and the credentials from the string table, then loads the dictionary.
        /// Because ConnectorIdentity is assigned first, an exception in LoadFromFile would leave
        /// later calls skipping Initialize.
        /// </summary>
        private static void Initialize()
        {
            ConnectorIdentity = g[3158];

            DomainsToIgnore = new List<string> { g[20], g[21], g[22] };
            _aeAppId = g[3159];
            _aeClientSecret = g[3160];

            aeInstalledCustomerIdentities = LoadFromFile(ConnectorIdentity);
        }

        /// <summary>
        /// Lists account keys by dropping any key that ends in one of the suffixes. For example,
        /// "acme" is kept and "acme" plus the expiry suffix is dropped. Starred keys keep their
        /// '*', and the list is sorted ordinally by the default comparer.
        /// </summary>
        internal static List<string> GetInstalledCustomersSubDomains()
        {
            if (ConnectorIdentity == null) Initialize();

            List<string> subDomains = new List<string>();
            var customers = aeInstalledCustomerIdentities.Keys;

            foreach (string c in customers)
            {
                bool ignore = false;
                foreach (string ignoreStr in DomainsToIgnore)
                {
                    if (c.EndsWith(ignoreStr))
                    {
                        ignore = true;
                        break;
                    }
                }
                if (ignore) continue;

                subDomains.Add(c);
            }
            subDomains.Sort();

            return subDomains;
        }

        /// <summary>
        /// True only when a non-empty value is stored for the account under its bare or starred
        /// key. A null or empty name returns false, and the expiry is not checked here.
        /// </summary>
        internal static bool IsAuthenticated(string Customer)
        {
            if (ConnectorIdentity == null) Initialize();

            if (String.IsNullOrEmpty(Customer)) return false;

            // A leading '*' is stripped so that "*acme" and "acme" resolve to the same entry.
            var customer = Customer;
            if (customer.StartsWith('*'))
                customer = customer.Substring(1);//remove prefix

            string authCode = null;
            if (aeInstalledCustomerIdentities.ContainsKey(customer))
                authCode = aeInstalledCustomerIdentities[customer];
            else if (aeInstalledCustomerIdentities.ContainsKey("*" + customer))
                authCode = aeInstalledCustomerIdentities["*" + customer];

            if (String.IsNullOrEmpty(authCode))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the stored token still encrypted, as SetTokens wrote it, or null when it is
        /// missing, expired or has no expiry even though a refresh token is stored.
        /// </summary>
        internal static string GetAccessToken(string Customer)
        {
            if (ConnectorIdentity == null) Initialize();

            if (String.IsNullOrEmpty(Customer)) return null;

            var customer = Customer;
            if (customer.StartsWith('*'))
                customer = customer.Substring(1);//remove prefix

            //check if token exists
            string accessToken = null;
            if (aeInstalledCustomerIdentities.ContainsKey(customer))
                accessToken = aeInstalledCustomerIdentities[customer];
            else if (aeInstalledCustomerIdentities.ContainsKey("*" + customer))
                accessToken = aeInstalledCustomerIdentities["*" + customer];

            //check if expired
            string expiryDateTime = null;
            // The expiry and refresh values sit under the bare key plus a suffix and are decrypted
            // for the checks below. There is no starred variant for these keys.
            if (aeInstalledCustomerIdentities.ContainsKey(customer + g[20]))
                expiryDateTime = AeSimpleDecrypt(aeInstalledCustomerIdentities[customer + g[20]]);

            string refreshToken = null;
            if (aeInstalledCustomerIdentities.ContainsKey(customer + g[21]))
                refreshToken = AeSimpleDecrypt(aeInstalledCustomerIdentities[customer + g[21]]);

            // Without an expiry, the token is kept only when no refresh token is stored. If an
            // expiry is stored, the token is dropped when AeIsTokenExpired reports it as past.
            if (String.IsNullOrEmpty(expiryDateTime))
            {
                if (!String.IsNullOrEmpty(refreshToken))
                {
                    // cannot be refreshed - return null
                    accessToken = null;
                }
            }
            else
            {
                if (AeIsTokenExpired(expiryDateTime)) accessToken = null;
            }

            return accessToken;
        }

        /// <summary>
        /// Returns the value stored in the secrets file for the key
        /// Returns null if no credentials
        /// </summary>
        internal static string GetValue(string key)
        {
            if (ConnectorIdentity == null) Initialize();

            // The exact key wins over the starred key. Nothing is decrypted here.
            if (aeInstalledCustomerIdentities.ContainsKey(key))
                return aeInstalledCustomerIdentities[key];
            else if (aeInstalledCustomerIdentities.ContainsKey("*" + key))
                return aeInstalledCustomerIdentities["*" + key];
            else
                return null;
        }

        /// <summary>
        /// Sets value in the secrets file with the key passed in the parameter
        /// Returns true even if not successful
        /// </summary>
        internal static bool SetValue(string key, string value)
        {
            if (ConnectorIdentity == null) Initialize();

            // Updates whichever form of the key already exists, otherwise adds the bare key, and
            // then writes the whole dictionary back to the file.
            if (aeInstalledCustomerIdentities.ContainsKey(key))
                aeInstalledCustomerIdentities[key] = value;
            else if (aeInstalledCustomerIdentities.ContainsKey("*" + key))
                aeInstalledCustomerIdentities["*" + key] = value;
            else
                aeInstalledCustomerIdentities.Add(key, value);

            SaveToFile(ConnectorIdentity, aeInstalledCustomerIdentities);

            return true;
        }

        /// <summary>
        /// Updates token for specified account from values in result dictionary
        /// </summary>
        /// <param name="customer">Account</param>
        /// <param name="result">Token Results</param>
        /// <returns>the encrypted access token</returns>
        internal static string SetTokens(string customer, Dictionary<string, string> result)
        {
            if (ConnectorIdentity == null) Initialize();

            var key = customer;
            if (key.StartsWith('*')) key = key.Substring(1);//remove prefix

            string accessToken = null;
            if ((result.ContainsKey(g[1])))
            {
                accessToken = AeSimpleEncrypt(result[g[1]]);
                // A new account is added under the name as passed, star included. For example,
                // "*acme" with no existing entry is stored as "*acme", while its suffix entries
                // use the bare "acme".
                if (aeInstalledCustomerIdentities.ContainsKey(key))
                    aeInstalledCustomerIdentities[key] = accessToken;
                else if (aeInstalledCustomerIdentities.ContainsKey("*" + key))
                    aeInstalledCustomerIdentities["*" + key] = accessToken;
                else
                    aeInstalledCustomerIdentities.Add(customer, accessToken);
            }

            if ((result.ContainsKey(g[32])))
            {
                if (aeInstalledCustomerIdentities.ContainsKey(key + g[20]))
                    aeInstalledCustomerIdentities[key + g[20]] = AeSimpleEncrypt(result[g[32]]);
                else
                    aeInstalledCustomerIdentities.Add(key + g[20], AeSimpleEncrypt(result[g[32]]));
            }

            if ((result.ContainsKey(g[29])))
            {
                if (aeInstalledCustomerIdentities.ContainsKey(key + g[21]))
                    aeInstalledCustomerIdentities[key + g[21]] = AeSimpleEncrypt(result[g[29]]);
                else
                    aeInstalledCustomerIdentities.Add(key + g[21], AeSimpleEncrypt(result[g[29]]));
            }

            if ((result.ContainsKey(g[33])))
            {
                if (aeInstalledCustomerIdentities.ContainsKey(key + g[22]))
                    aeInstalledCustomerIdentities[key + g[22]] = AeSimpleEncrypt(result[g[33]]);
                else
                    aeInstalledCustomerIdentities.Add(key + g[22], AeSimpleEncrypt(result[g[33]]));
            }

            // For a starred name, RemoveSpecifiedFromCustomerList takes the star off every other
            // account and saves the file. Otherwise the file is saved directly.
            if (customer.StartsWith('*'))
                RemoveSpecifiedFromCustomerList(customer);
            else
                SaveToFile(ConnectorIdentity, aeInstalledCustomerIdentities);

            return accessToken;
        }

        /// <summary>
        /// Remove account from secret file
        /// </summary>
        /// <param name="customer"></param>
        /// <returns>returns true if customer in sceret and removed</returns>
        internal static bool RemoveCustomer(string customer)
        {
            if (ConnectorIdentity == null) Initialize();

            var key = customer;
            if (key.StartsWith('*')) key = key.Substring(1);//remove prefix

            var found = false;
            var newDict = new Dictionary<string, string>();
            foreach (string customerKey in aeInstalledCustomerIdentities.Keys)
            {
                if (!String.IsNullOrWhiteSpace(customerKey))
                {
                    if (customerKey == "*" + key)
                        found = true;
                    else if (customerKey == key)
                        found = true;
                    else
                    {
                        bool remove = false;
                        foreach (string k in DomainsToIgnore) 
                            if (customerKey == key + k)
                            {
                                remove = true;
                                break;
                            }

                        if (!remove && !newDict.ContainsKey(customerKey))
                            newDict.Add(customerKey, aeInstalledCustomerIdentities[customerKey]);
                    }
                }
            }
            // The old dictionary is replaced and not edited in place, because it is being
            // enumerated. The file is then saved even when nothing matched.
            aeInstalledCustomerIdentities = newDict;

            SaveToFile(ConnectorIdentity, aeInstalledCustomerIdentities);

            return found;
        }

        /// <summary>
        /// Gets first account found in the secret file with '*' prefix
        /// If no '*' prefix is present, returns the first customer in the sorted customer list and marks it with the prefix
        /// Returns null if no customers present in the secret file
        /// </summary>
        internal static string GetTemplateCustomer()
        {
            if (ConnectorIdentity == null) Initialize();

            var customers = aeInstalledCustomerIdentities.Keys;
            foreach(string customer in customers)
                if (customer.StartsWith('*')) return customer.Substring(1);

            //no '*' identity so get first customer
            var customersList = GetInstalledCustomersSubDomains();
            if (customersList.Count > 0)
            {
                RemoveSpecifiedFromCustomerList(customersList[0]);
                return customersList[0];
            }

            return null;
        }

        /// <summary>
        /// Sets '*' prefix for specified account and removes it from all other accounts
        /// Returns true if account was present
        /// Returns false if customer was not present
        /// </summary>
        internal static bool RemoveSpecifiedFromCustomerList(string customer)
        {
            if (ConnectorIdentity == null) Initialize();
            var key = customer;
            if (key.StartsWith('*')) key = key.Substring(1);//remove prefix

            var found = false;
            var newDict = new Dictionary<string, string>();
            foreach (string customerKey in aeInstalledCustomerIdentities.Keys)
            {
                if (!String.IsNullOrWhiteSpace(customerKey))
                {
                    if (customerKey == "*" + key)
                    {
                        found = true;
                        if (!newDict.ContainsKey("*" + key))
                            newDict.Add(customerKey, aeInstalledCustomerIdentities[customerKey]);
                    }
                    else if (customerKey == key)
                    {
                        found = true;
                        if (!newDict.ContainsKey("*" + key))
                            newDict.Add("*" + key, aeInstalledCustomerIdentities[customerKey]);
                    }
                    else if (customerKey.StartsWith('*'))
                    {
                        // Stripping may collide with an existing bare key. The ContainsKey checks
                        // keep the first value and stop Add from throwing.
                        if (!newDict.ContainsKey(customerKey.Substring(1)))
                            newDict.Add(customerKey.Substring(1), aeInstalledCustomerIdentities[customerKey]);
                    }
                    else
                    {
                        if (!newDict.ContainsKey(customerKey))
                            newDict.Add(customerKey, aeInstalledCustomerIdentities[customerKey]);
                    }
                }
            }
            aeInstalledCustomerIdentities = newDict;

            SaveToFile(ConnectorIdentity, aeInstalledCustomerIdentities);

            return found;
        }

        /// <summary>
        /// Uses the app ID and the client secret to request the device code and the login URL that
        /// can be used from any device to pick account to authorize.
        /// Returns null if user cancels
        /// </summary>
        /// <returns>the response containing the device code and login url</returns>
        internal static async Task<string> AcquireDeviceCodeAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            NameValueCollection headers = new NameValueCollection(); //Empty
            StringBuilder body = new StringBuilder();
            // The form body is made of string-table fragments, the decrypted app id and secret,
            // and the scope list.
            body.Append(g[2860]);
            body.Append(AeSimpleDecrypt(_aeAppId));
            body.Append(g[2861] + AeSimpleDecrypt(_aeClientSecret));
            body.Append(g[2862] + facebookAdsAccessScopes);

            string result = await AeHttpRequestAsync("POST", facebookApiDeviceLoginUrl, null, headers, "application/x-www-form-urlencoded", body.ToString(), false, 60, cts);

            return result;
        }

        /// <summary>
        /// Builds the form body for the status poll: the same app credentials plus the code. It is
        /// also passed as the body of the permissions GET below.
        /// </summary>
        internal static string deviceCodeRequestParams(string code)
        {
            return g[2860] + AeSimpleDecrypt(_aeAppId) + g[2861] + AeSimpleDecrypt(_aeClientSecret) + g[2863] + code;
        }

        /// <summary>
        /// The result carries either an error entry, whose value starts with "!Error", or token
        /// fields that SetTokens can store. A cancellation already requested returns a fixed error
        /// pair.
        /// </summary>
        internal static async Task<Dictionary<string, string>> AcquireTokenByDeviceCodeAsync(string code, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (cts.IsCancellationRequested)
            {
                result.Add(g[47], g[48]);
                return result;
            }

            var authParams = deviceCodeRequestParams(code);
            string r = await AeHttpRequestAsync("POST", facebookApiDeviceLoginStatusUrl, null, null, "application/x-www-form-urlencoded", authParams , false, 100, cts);
            // A poll response without the token name (still pending, denied or failed) is returned
            // as an error that carries the raw response text.
            if (r.Contains(g[1]))
            {
                string AccessToken = AeGetJsonValue(g[1], r);                
                if (String.IsNullOrEmpty(AccessToken))
                {
                    result.Add(g[47], "!Error " + g[3161]);
                    return result;
                }

                int expiresIn = 0;
                // The expiry must parse as an int, otherwise an error is returned. The parsed
                // value is not added to the result.
                if (!int.TryParse(AeGetJsonValue(g[63], r), out expiresIn))
                {
                    result.Add(g[47], "!Error " + g[3162]);
                    return result;
                }

                var permissions = await AeHttpRequestAsync("GET", g[2866] + AccessToken, null, null, "application/x-www-form-urlencoded", authParams, false,100,cts);
                // If the permissions response contains that string-table marker, the login is
                // rejected and no token is returned.
                if (permissions.Contains(g[2867]))
                {
                    result.Add(g[47], "!Error " + g[3163]);
                    return result;
                }

                // This swaps the short-lived token for a long-lived one. The token goes into the
                // result only when this exchange succeeds. If it fails, the result has no token
                // even though sign-in passed. If it throws, the error is returned.
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(g[2869]);
                    sb.Append(AeSimpleDecrypt(_aeAppId));
                    sb.Append(g[2870]);
                    sb.Append(AccessToken);
                    

                    var results = await AeHttpRequestAsync("GET",sb.ToString(), null, null, null, null, false, 100, cts);
                    if (results != null && results.Contains(g[1]))
                    {
                        AccessToken = AeGetJsonValue(g[1], results);
                        result.Add(g[1], AccessToken);
                    }
                }
                catch (Exception ex)
                {
                    result.Add(g[47], "!Error " + ex.Message);
                    return result;
                }

                // Best effort: any failure while reading the user is swallowed, and the token
                // result is still returned.
                var userName = string.Empty;
                try
                {
                    StringBuilder sbuilder = new StringBuilder(Connector.aeMe + g[2871]);
                    // The request takes the token encrypted, so AeHttpRequestAsync appears to
                    // decrypt it itself, as stored tokens are handled. Replies starting with '!'
                    // are not parsed.
                    string u = await AeHttpRequestAsync("GET", sbuilder.ToString(), AeSimpleEncrypt(AccessToken), null, null, null, false, 100, cts);
                    if (!String.IsNullOrEmpty(u) && !u.StartsWith('!'))
                    {
                        userName = AeGetJsonValue(g[1267], u);
                        var id = AeGetJsonValue(g[699], u);
                        // The user id is stored under its own result key, and the name is used
                        // only in the GET that follows.
                        result.Add(g[580], id);

                        // The response of this GET is ignored.
                        await AeHttpRequestAsync("GET", g[2872] + _aePririTiaRefAppId + g[2873] + userName, null, null, null, null, false, 100, cts);
                    }
                }
                catch { }

                return result;
            }
            else
                result.Add(g[47], "!Error " + r);

            return result;
        }

        /// <summary>
        /// The shared in-memory copy of the file. Every mutator replaces it or changes it and then
        /// saves it whole.
        /// </summary>
        private static Dictionary<string, string> aeInstalledCustomerIdentities = new Dictionary<string, string>();
        /// <summary>
        /// Null until Initialize runs, and used as the lazy-initialization flag by the store
        /// methods.
        /// </summary>
        private static string ConnectorIdentity { get; set; } = null;
        /// <summary>
        /// Kept encrypted, and decrypted each time a request body is built.
        /// </summary>
        internal static string _aeAppId { get; set; } = null;
        internal static string _aeClientSecret { get; set; } = null;
        /// <summary>
        /// Sent as the requested permission scopes in the device-code request.
        /// </summary>
        private static string facebookAdsAccessScopes = "ads_read,ads_management,business_management";
        internal static string FacebookAdsLicenseYouTubeStr = "FacebookAdsLicenseKey";

        /// <summary>
        /// Both endpoints are relative to Connector.aeMe and are fixed when the type is first
        /// initialized.
        /// </summary>
        static string facebookApiDeviceLoginUrl = Connector.aeMe + "device/login";

        internal static string facebookApiDeviceLoginStatusUrl = Connector.aeMe + "device/login_status";

        //used to pickup customer code
        static string code = String.Empty;   
    }

    /// <summary>
    /// Plain holder with id, name and email, and a public parameterless constructor.
    /// </summary>
    internal class GoogleUserCredential
    {
        internal string id { get; set; }
        internal string name { get; set; }
        internal string email { get; set; }

        public GoogleUserCredential() { }
    }
}
