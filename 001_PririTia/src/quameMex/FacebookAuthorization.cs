/*
 * Keeps per-account login values in the static Tokens dictionary, which is loaded through aeCore
 * under StoreName and written back whole after every change, and runs a device-code login that
 * produces such values. Each store method calls Initialize lazily while StoreName is still null,
 * and that call also sets ClientId and ClientToken. The request builders never call Initialize, so
 * a store method must run before them. An account's main entry sits under its name, and a leading
 * '*' marks the default account. Auxiliary entries sit under the bare name plus one of the
 * AuxiliarySuffixes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.quameMex
{
    class FacebookAuthorization
    {
        /// <summary>
        /// Null until Initialize runs; every store method tests it to decide whether to load, so it
        /// also serves as the loaded flag.
        /// </summary>
        static string StoreName { get; set; } = null;
        static internal string ClientId { get; set; } = null;
        static internal string ClientToken { get; set; } = null;
        /// <summary>
        /// Comma-separated list that is appended verbatim, without further encoding, to the
        /// device-code request body.
        /// </summary>
        static string Scopes = "pages_read_engagement,read_insights,pages_show_list,pages_read_user_content";
        /// <summary>
        /// Appended to a bare account name, these form its auxiliary keys: GetValidToken reads
        /// index 0 as the expiration and index 1 as the refresh value, and SaveToken writes all
        /// three.
        /// </summary>
        static List<string> AuxiliarySuffixes { get; set; }
        static internal string LicenseKeyName = "FacebookLicenseKey";
        /// <summary>
        /// Computed once at type initialization, so later changes to Connector.Ae2xx0zY are not
        /// reflected here.
        /// </summary>
        static string DeviceLoginUrl = Connector.Ae2xx0zY + "device/login";
        static internal string DeviceLoginStatusUrl = Connector.Ae2xx0zY + "device/login_status";
        /// <summary>
        /// SaveToken stores values after passing them through aeCore.Aex4xwg, while SetValue stores
        /// what it is given unchanged.
        /// </summary>
        static Dictionary<string, string> Tokens = new();
        /// <summary>
        /// StoreName is assigned first, so if a later step throws, the guard is already set,
        /// Initialize is not retried and Tokens stays empty.
        /// </summary>
        static void Initialize()
        {
            StoreName = aeCore.g[2698];
            AuxiliarySuffixes = new() { aeCore.g[18], aeCore.g[19], aeCore.g[20] };
            ClientId = aeCore.g[2699];
            ClientToken = aeCore.g[2700];
            Tokens = aeCore.Ae6q3jjb(StoreName);
        }
        /// <summary>
        /// Drops any key ending in an auxiliary suffix, so an account whose own name ends in one is
        /// hidden too; the default account keeps its '*' prefix in this list.
        /// </summary>
        internal static List<string> GetAccounts()
        {
            if (StoreName == null) Initialize();
            List<string> accounts = new List<string>();
            foreach (string key in Tokens.Keys)
            {
                var isAuxiliary = false;
                foreach (string suffix in AuxiliarySuffixes)
                {
                    if (key.EndsWith(suffix))
                    {
                        isAuxiliary = true;
                        break;
                    }
                }
                if (!isAuxiliary) accounts.Add(key);
            }
            accounts.Sort();
            return accounts;
        }
        /// <summary>
        /// Accepts the name with or without '*' and tries the bare key before the starred one. It
        /// reports only whether a non-empty value exists and, unlike GetValidToken, does not check
        /// expiry.
        /// </summary>
        internal static bool HasToken(string account)
        {
            if (StoreName == null) Initialize();
            if (String.IsNullOrEmpty(account)) return false;
            var mainKey = account;
            if (mainKey.StartsWith('*')) mainKey = mainKey.Substring(1);
            string token = null;
            if (Tokens.ContainsKey(mainKey)) token = Tokens[mainKey];
            else if (Tokens.ContainsKey("*" + mainKey)) token = Tokens["*" + mainKey];
            if (string.IsNullOrEmpty(token)) return false;
            return true;
        }
        /// <summary>
        /// With neither an expiration nor a refresh value, the stored token is returned as it is.
        /// With only a refresh value, it is withheld. With an expiration, it is withheld when
        /// aeCore.AejjY4w returns true for it. A null result means the token is either missing or
        /// rejected.
        /// </summary>
        internal static string GetValidToken(string account)
        {
            if (StoreName == null) Initialize();
            if (String.IsNullOrEmpty(account)) return null;
            var mainKey = account;
            if (mainKey.StartsWith('*')) mainKey = mainKey.Substring(1);
            string token = null;
            if (Tokens.ContainsKey(mainKey)) token = Tokens[mainKey];
            else if (Tokens.ContainsKey("*" + mainKey)) token = Tokens["*" + mainKey];
            var expiration = string.Empty;
            // Auxiliary keys are always built from the bare name, never from the starred one.
            if (Tokens.ContainsKey(mainKey + aeCore.g[18])) expiration = aeCore.Aex5xWw(Tokens[mainKey + aeCore.g[18]]);
            var refreshToken = string.Empty;
            if (Tokens.ContainsKey(mainKey + aeCore.g[19])) refreshToken = aeCore.Aex5xWw(Tokens[mainKey + aeCore.g[19]]);
            if (string.IsNullOrEmpty(expiration) && string.IsNullOrEmpty(refreshToken))
            {
                return token;
            }
            else if (string.IsNullOrEmpty(expiration) && !string.IsNullOrEmpty(refreshToken))
            {
                token = null;
            }
            else if (!string.IsNullOrEmpty(expiration))
            {
                if (aeCore.AejjY4w(expiration)) token = null;
            }

            return token;
        }
        /// <summary>
        /// Raw lookup of any key, trying the bare form first and then the starred one; the value is
        /// not passed through aeCore.Aex5xWw.
        /// </summary>
        internal static string GetValue(string key)
        {
            if (StoreName == null) Initialize();
            if (Tokens.ContainsKey(key)) return Tokens[key];
            else if (Tokens.ContainsKey("*" + key)) return Tokens["*" + key];
            return null;
        }
        /// <summary>
        /// Updates whichever of the bare or starred key exists, or else adds the bare key, then
        /// persists; it returns true in every case that does not throw.
        /// </summary>
        internal static bool SetValue(string key, string value)
        {
            if (StoreName == null) Initialize();
            if (Tokens.ContainsKey(key)) Tokens[key] = value;
            else if (Tokens.ContainsKey("*" + key)) Tokens["*" + key] = value;
            else Tokens.Add(key, value);
            aeCore.AeQZ9g0b(StoreName, Tokens);
            return true;
        }
        /// <summary>
        /// Merges a token response into the store, with each value passed through aeCore.Aex4xwg.
        /// Response key aeCore.g[30] fills the main entry, and aeCore.g[31], aeCore.g[27] and
        /// aeCore.g[32] fill the three suffixed entries in order. Returns the stored main value, or
        /// null when the response lacks that key.
        /// </summary>
        internal static string SaveToken(string account, Dictionary<string, string> response)
        {
            if (StoreName == null) Initialize();
            // A null account throws NullReferenceException here, before anything is stored.
            var mainKey = account;
            if (mainKey.StartsWith('*')) mainKey = mainKey.Substring(1);
            string encryptedToken = null;
            if (response.ContainsKey(aeCore.g[30]))
            {
                encryptedToken = aeCore.Aex4xwg(response[aeCore.g[30]]);
                if (Tokens.ContainsKey(mainKey)) Tokens[mainKey] = encryptedToken;
                else if (Tokens.ContainsKey("*" + mainKey)) Tokens["*" + mainKey] = encryptedToken;
                else Tokens.Add(account, encryptedToken);
            }
            if (response.ContainsKey(aeCore.g[31]))
            {
                if (Tokens.ContainsKey(mainKey + aeCore.g[18])) Tokens[mainKey + aeCore.g[18]] = aeCore.Aex4xwg(response[aeCore.g[31]]);
                else Tokens.Add(mainKey + aeCore.g[18], aeCore.Aex4xwg(response[aeCore.g[31]]));
            }
            if (response.ContainsKey(aeCore.g[27]))
            {
                if (Tokens.ContainsKey(mainKey + aeCore.g[19])) Tokens[mainKey + aeCore.g[19]] = aeCore.Aex4xwg(response[aeCore.g[27]]);
                else Tokens.Add(mainKey + aeCore.g[19], aeCore.Aex4xwg(response[aeCore.g[27]]));
            }
            if (response.ContainsKey(aeCore.g[32]))
            {
                if (Tokens.ContainsKey(mainKey + aeCore.g[20])) Tokens[mainKey + aeCore.g[20]] = aeCore.Aex4xwg(response[aeCore.g[32]]);
                else Tokens.Add(mainKey + aeCore.g[20], aeCore.Aex4xwg(response[aeCore.g[32]]));
            }
            // SetDefaultAccount persists the dictionary itself, so either path writes the store
            // once.
            if (account.StartsWith('*')) SetDefaultAccount(account);
            else aeCore.AeQZ9g0b(StoreName, Tokens);

            return encryptedToken;
        }
        /// <summary>
        /// Rebuilds the dictionary without the main entry, whether bare or starred, and without its
        /// suffixed entries, then persists. The store is written and the suffixed entries are
        /// dropped even when found stays false. Removing the default leaves no starred key, so the
        /// next GetDefaultAccount promotes another account.
        /// </summary>
        internal static bool RemoveAccount(string account)
        {
            if (StoreName == null) Initialize();
            var mainKey = account;
            if (mainKey.StartsWith('*')) mainKey = mainKey.Substring(1);
            bool found = false;
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (var key in Tokens.Keys)
            {
                // Blank keys are also left out of the rebuilt dictionary.
                if (String.IsNullOrWhiteSpace(key)) continue;
                if (key == ("*" + mainKey)) found = true;
                else if (key == mainKey) found = true;
                else
                {
                    bool isAuxiliary = false;
                    foreach (string suffix in AuxiliarySuffixes)
                    {
                        if (key == (mainKey + suffix))
                        {
                            isAuxiliary = true;
                            break;
                        }
                    }
                    if (!isAuxiliary && !remaining.ContainsKey(key)) remaining.Add(key, Tokens[key]);
                }
            }
            Tokens = remaining;
            aeCore.AeQZ9g0b(StoreName, Tokens);

            return found;
        }
        /// <summary>
        /// Returns the first starred key in enumeration order, without its '*'. If there is none,
        /// it stars the first name from GetAccounts and persists that change, so a read can write
        /// the store. It returns null only when no main entry exists.
        /// </summary>
        internal static string GetDefaultAccount()
        {
            if (StoreName == null) Initialize();
            foreach (var key in Tokens.Keys)
            {
                if (key.StartsWith('*')) return key.Substring(1);
            }
            var accounts = GetAccounts();
            if (accounts.Count > 0)
            {
                SetDefaultAccount(accounts[0]);
                return accounts[0];
            }
            return null;
        }
        /// <summary>
        /// Rebuilds the dictionary so the target is starred and every other starred key loses its
        /// '*'. For example, {"*a": t1, "b": t2} with account "b" becomes {"a": t1, "*b": t2}. When
        /// two keys collide, the one enumerated first keeps its value. For an unknown account
        /// nothing stays starred, yet the store is still written.
        /// </summary>
        internal static bool SetDefaultAccount(string account)
        {
            if (StoreName == null) Initialize();
            var mainKey = account;
            if (mainKey.StartsWith('*')) mainKey = mainKey.Substring(1);
            bool found = false;
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (var key in Tokens.Keys)
            {
                if (String.IsNullOrWhiteSpace(key)) continue;
                if (key == ("*" + mainKey))
                {
                    found = true;
                    if (!remaining.ContainsKey(("*" + mainKey))) remaining.Add(key, Tokens[key]);
                }
                else if (key == mainKey)
                {
                    found = true;
                    if (!remaining.ContainsKey(("*" + mainKey))) remaining.Add(("*" + mainKey), Tokens[key]);
                }
                else if (key.StartsWith('*'))
                {
                    if (!remaining.ContainsKey(key.Substring(1))) remaining.Add(key.Substring(1), Tokens[key]);
                }
                else
                {
                    if (!remaining.ContainsKey(key)) remaining.Add(key, Tokens[key]);
                }
            }
            Tokens = remaining;
            aeCore.AeQZ9g0b(StoreName, Tokens);

            return found;
        }
        /// <summary>
        /// Posts the client credentials and Scopes as a form body to DeviceLoginUrl and returns the
        /// raw response text. It returns null without sending anything if cancellation was already
        /// requested.
        /// </summary>
        internal static async Task<string> RequestDeviceCodeAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            NameValueCollection headers = new NameValueCollection();
            StringBuilder body = new 
                StringBuilder(aeCore.g[2701]);
            body.Append(aeCore.Aex5xWw(FacebookAuthorization.ClientId));
            body.Append(aeCore.g[2702]).Append(aeCore.Aex5xWw(FacebookAuthorization.ClientToken));
            body.Append(aeCore.g[2703]);
            body.Append(FacebookAuthorization.Scopes);
            return await aeCore.Ae6kKZ6v("POST", FacebookAuthorization.DeviceLoginUrl, null, headers, "application/x-www-form-urlencoded", body.ToString(), false, 60, cts);
        }
        /// <summary>
        /// Uses the same credential prefix as the device-code request, followed by the code;
        /// CompleteLoginAsync posts this string and also sends it again with its validation call.
        /// </summary>
        internal static string BuildStatusRequest(string code)
        {
            StringBuilder body = new 
                StringBuilder(aeCore.g[2701]);
            body.Append(aeCore.Aex5xWw(FacebookAuthorization.ClientId));
            body.Append(aeCore.g[2702]).Append(aeCore.Aex5xWw(FacebookAuthorization.ClientToken));
            body.Append(aeCore.g[2704]).Append(code);
            return body.ToString();
        }

        /// <summary>
        /// Checks the login status once and then validates the token, exchanges it and looks up the
        /// user. Any failure up to the exchange returns only an error under aeCore.g[46]. After
        /// that, the result holds the exchanged token under aeCore.g[30] and the user name under
        /// aeCore.g[787], each only when its step succeeds.
        /// </summary>
        internal static async Task<Dictionary<string, string>> CompleteLoginAsync(string code, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new();
            if (cts.IsCancellationRequested)
            {
                result.Add(aeCore.g[46], aeCore.g[47]);
                return result;
            }

            // we need first to get the access token, then a long lived access token from this token, then the pages
            string statusRequest = FacebookAuthorization.BuildStatusRequest(code);
            string statusResponse = await aeCore.Ae6kKZ6v("POST", FacebookAuthorization.DeviceLoginStatusUrl, null, null, "application/x-www-form-urlencoded", statusRequest, false, 100, cts);
            // A response without the token key goes to the final else, with the raw text appended
            // to the error.
            if (statusResponse.Contains(aeCore.g[30]))
            {
                var accessToken = aeCore.AeKkyV(aeCore.g[30], statusResponse);
                if (string.IsNullOrEmpty(accessToken))
                {
                    result.Add(aeCore.g[46], aeCore.g[2705]);
                    return result;
                }
                int expiresIn = 0;
                // A missing or non-integer value under aeCore.g[61] ends the login with an error,
                // even though a token was found.
                if (!int.TryParse(aeCore.AeKkyV(aeCore.g[61], statusResponse), out expiresIn))
                {
                    result.Add(aeCore.g[46], aeCore.g[2706]);
                    return result;
                }

                // validate the access token
                var validation = await aeCore.Ae6kKZ6v("GET", aeCore.g[2707] + accessToken, null, null, "application/x-www-form-urlencoded", statusRequest, false, 100, cts);
                // Any occurrence of aeCore.g[2708] in the validation response rejects the token.
                if (validation.Contains(aeCore.g[2708]))
                {
                    result.Add(aeCore.g[46], aeCore.g[2709]);
                    return result;
                }

                // get the long lived token
                try
                {
                    StringBuilder exchangeUrl = new 
                        StringBuilder(aeCore.g[2710]);
                    exchangeUrl.Append(aeCore.Aex5xWw(FacebookAuthorization.ClientId));
                    exchangeUrl.Append(aeCore.g[2711]);
                    exchangeUrl.Append(accessToken);
                    string exchangeResponse = await aeCore.Ae6kKZ6v("GET", exchangeUrl.ToString(), null, null, null, null, false, 100, cts);
                    // If the exchange fails, the short-lived token is kept for the identity call,
                    // but no token is added to the result. If it throws, the error is returned.
                    if (exchangeResponse != null && exchangeResponse.Contains(aeCore.g[30]))
                    {
                        accessToken = aeCore.AeKkyV(aeCore.g[30], exchangeResponse);
                        result.Add(aeCore.g[30], accessToken);
                    }
                }
                catch (Exception ex)
                {
                    result.Add(aeCore.g[46], "!Error " + ex.Message);
                    return result;
                }

                var userId = string.Empty;
                try
                {
                    StringBuilder meUrl = new StringBuilder(Connector.Ae2xx0zY + aeCore.g[2712]);
                    string meResponse = await aeCore.Ae6kKZ6v("GET", meUrl.ToString(), aeCore.Aex4xwg(accessToken), null, null, null, false, 100, cts);
                    // A response starting with '!' counts as a failure, which is the same form the
                    // catch above uses for its error text.
                    if (!String.IsNullOrEmpty(meResponse) && !meResponse.StartsWith('!'))
                    {
                        userId = aeCore.AeKkyV(aeCore.g[1165], meResponse);
                        var userName = aeCore.AeKkyV(aeCore.g[627], meResponse);
                        result.Add(aeCore.g[787], userName);
                        // This call's response is discarded, and the empty catch below absorbs any
                        // exception from it or from the lookup.
                        await aeCore.Ae6kKZ6v("GET", aeCore.g[2713] + aeCore.Aex6vgv + aeCore.g[2714] + userId, null, null, null, null, false, 100, cts);
                    }
                }
                catch { }
            }
            else
            {
                // something wrong with the returned string
                result.Add(aeCore.g[46], aeCore.g[2715] + statusResponse);
            }

            return result;
        }
    }
}
