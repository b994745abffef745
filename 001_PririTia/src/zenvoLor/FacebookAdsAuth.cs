using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// Static store of per-account values, saved as one dictionary under StoreName. An account's
    /// main entry is keyed by its name, and the default account's key has a leading '*' instead.
    /// Side entries always use the plain name plus a suffix from aeCore.g.
    /// </summary>
    internal class FacebookAdsAuth
    {

        private static Dictionary<string, string> Tokens = new Dictionary<string, string>();

        private static string StoreName { get; set; } = null;

        internal static string ClientId { get; set; } = null;

        internal static string ClientToken { get; set; } = null;

        private static string Scope = "ads_read,ads_management,business_management";

        internal static string LicenseKeyName = "FacebookAdsLicenseKey";

        private static List<string> KeySuffixes { get; set; }
        /// <summary>
        /// Every public method calls this while StoreName is still null, so the store loads on
        /// first use.
        /// </summary>
        private static void Initialize()
        {
            StoreName = aeCore.g[2996];
            KeySuffixes = new List<string>
            {
                aeCore.g[18],
                aeCore.g[19],
                aeCore.g[20]
            };
            ClientId = aeCore.g[2997];
            ClientToken = aeCore.g[2998];
            Tokens = aeCore.Ae6q3jjb(StoreName);
        }

		/// <summary>
		/// Only keys ending in an entry of KeySuffixes are left out. Names keep any leading '*', so
		/// the default appears as "*name".
		/// </summary>
		internal static List<string> GetAccountNames()
		{
            if (StoreName == null)
            {
                Initialize();
            }
            List<string> names = new List<string>();
			foreach (var key in Tokens.Keys)
			{
                bool isSuffixed = false;
				foreach(var suffixExt in KeySuffixes)
				{
					if(key.EndsWith(suffixExt))
					{
                        isSuffixed = true;
						break;
                    }
				}
                if (!isSuffixed)
                {
                    names.Add(key);
                }
            }
			names.Sort();
			return names;
        }

        /// <summary>
        /// Finds the name with or without '*'. An empty stored value counts as no token, and expiry
        /// is not checked here.
        /// </summary>
        internal static bool HasToken(string accountName)
        {
            if (StoreName == null)
            {
                Initialize();
            }
            if (string.IsNullOrEmpty(accountName))
			{
				return false;
			}
			string name = accountName;
			if (name.StartsWith('*'))
			{
				name = name.Substring(1);
			}
			string token = null;
			if (Tokens.ContainsKey(name))
			{
				token = Tokens[name];
			}
			else if (Tokens.ContainsKey("*" + name))
			{
				token = Tokens["*" + name];
			}
			if (string.IsNullOrEmpty(token))
			{
				return false;
			}
			return true;
        }

        /// <summary>
        /// Returns the token as stored. It returns null when the name is empty or unknown, when a
        /// refresh value exists without an expiry, or when AejjY4w returns true for the expiry.
        /// Side entries are looked up under the plain name only.
        /// </summary>
        internal static string GetValidToken(string accountName)
		{
            if (StoreName == null)
            {
                Initialize();
            }
            if (string.IsNullOrEmpty(accountName))
			{
				return null;
			}
			string name = accountName;
			if (name.StartsWith('*'))
			{
				name = name.Substring(1);
			}
			string token = null;
			if (Tokens.ContainsKey(name))
			{
				token = Tokens[name];
			}
			else if (Tokens.ContainsKey("*" + name))
			{
				token = Tokens["*" + name];
			}
            string expiry = null;
            if (Tokens.ContainsKey(name + aeCore.g[18]))
			{
				expiry = aeCore.Aex5xWw(Tokens[name + aeCore.g[18]]);
			}
            string refreshValue = null;
            if (Tokens.ContainsKey(name + aeCore.g[19]))
            {
                refreshValue = aeCore.Aex5xWw(Tokens[name + aeCore.g[19]]);
            }

			if(string.IsNullOrEmpty(expiry))
			{
				if (!string.IsNullOrEmpty(refreshValue))
				{
					token = null;
				}
			}
			else
			{
				if( aeCore.AejjY4w(expiry) )
				{
					token = null;
				}
			}
            return token;
        }

        internal static string GetValue(string key)
        {
            if (StoreName == null)
            {
                Initialize();
            }
            if (Tokens.ContainsKey(key))
            {
                return Tokens[key];
            }
            if (Tokens.ContainsKey("*" + key))
            {
                return Tokens["*" + key];
            }
            return null;
        }

        /// <summary>
        /// Writes to whichever of the plain or '*' key already exists, so the default marker
        /// survives. A new key is added plain. The whole store is saved on every call, and the
        /// result is always true.
        /// </summary>
        internal static bool SetValue(string key, string value)
        {
            if (StoreName == null)
            {
                Initialize();
            }
            if (Tokens.ContainsKey(key))
            {
                Tokens[key] = value;
            }
            else if (Tokens.ContainsKey("*" + key))
            {
                Tokens["*" + key] = value;
            }
            else
            {
                Tokens.Add(key, value);
            }
            aeCore.AeQZ9g0b(StoreName, Tokens);
            return true;
        }

		/// <summary>
		/// accountName must not be null, and a leading '*' makes the account the default. A new
		/// main entry keeps accountName exactly as passed. Values go through Aex4xwg before
		/// storing. Returns null when the response has no g[30] entry, though the other entries are
		/// still saved.
		/// </summary>
		internal static string SaveToken(string accountName, Dictionary<string, string> response)
		{
            if (StoreName == null)
            {
                Initialize();
            }
            string name = accountName;
			if (name.StartsWith('*'))
			{
				name = name.Substring(1);
			}

			string token = null;
			if (response.ContainsKey(aeCore.g[30]))
			{
				token = aeCore.Aex4xwg(response[aeCore.g[30]]);
				if (Tokens.ContainsKey(name))
				{
					Tokens[name] = token;
				}
				else if (Tokens.ContainsKey("*" + name))
				{
					Tokens["*" + name] = token;
				}
				else
				{
					Tokens.Add(accountName, token);
				}
			}
			
			if(response.ContainsKey(aeCore.g[31]))
			{
				if(Tokens.ContainsKey(name + aeCore.g[18]))
				{
					Tokens[name + aeCore.g[18]] = aeCore.Aex4xwg(response[aeCore.g[31]]);
				}
				else
				{
					Tokens.Add(name + aeCore.g[18], aeCore.Aex4xwg(response[aeCore.g[31]]));
				}
			}
			if(response.ContainsKey(aeCore.g[27]))
			{
				if (Tokens.ContainsKey(name + aeCore.g[19]))
				{
					Tokens[name + aeCore.g[19]] = aeCore.Aex4xwg(response[aeCore.g[27]]);
				}
				else
				{
					Tokens.Add(name + aeCore.g[19], aeCore.Aex4xwg(response[aeCore.g[27]]));
				}
			}
			if(response.ContainsKey(aeCore.g[32]))
			{
				if(Tokens.ContainsKey(name + aeCore.g[20]))
				{
					Tokens[name + aeCore.g[20]] = aeCore.Aex4xwg(response[aeCore.g[32]]);
				}
				else
				{
					Tokens.Add(name + aeCore.g[20], aeCore.Aex4xwg(response[aeCore.g[32]]));
				}
			}
            // SetDefaultAccount saves the store itself, so exactly one branch saves.
            if (accountName.StartsWith('*'))
            {
                SetDefaultAccount(accountName);
            }
            else
            {
                aeCore.AeQZ9g0b(StoreName, Tokens);
            }
            return token;
        }

        /// <summary>
        /// Drops the plain and '*' keys, and name+suffix only for suffixes in KeySuffixes. Removing
        /// the default leaves no '*' key, so GetDefaultAccount later promotes the first name.
        /// </summary>
        internal static bool RemoveAccount(string accountName)
		{
            if (StoreName == null)
            {
                Initialize();
            }
            string name = accountName;
			if (name.StartsWith('*'))
			{
				name = name.Substring(1);
			}
			bool found = false;
			// A new dictionary is built because Tokens cannot change while its keys are
			// enumerated. Blank and repeated keys are dropped on the way.
			Dictionary<string, string> remaining = new Dictionary<string, string>();
			foreach (string key in Tokens.Keys)
			{
				if (string.IsNullOrWhiteSpace(key))
				{
					continue;
				}
				if (key == "*" + name)
				{
					found = true;
					continue;
				}
				if (key == name)
				{
					found = true;
					continue;
				}
                bool isSuffixed = false;
                foreach (var suffixExt in KeySuffixes)
                {
                    if(key == name + suffixExt)
					{
                        isSuffixed = true;
                        break;
                    }
                }
				if(isSuffixed)
				{
					continue;
				}
				if(remaining.ContainsKey(key))
				{
					continue;
				}
				remaining.Add(key, Tokens[key]);
			}
			Tokens = remaining;
			aeCore.AeQZ9g0b(StoreName, Tokens);
			return found;
        }

        /// <summary>
        /// Returns the first '*' key in dictionary order, without its star. If there is none, the
        /// alphabetically first name becomes the default and is saved. An empty store gives null.
        /// </summary>
        internal static string GetDefaultAccount()
        {
            if (StoreName == null)
            {
                Initialize();
            }
            string defaultName = null;
            foreach (string key in Tokens.Keys)
            {
                if (key.StartsWith('*'))
                {
                    return key.Substring(1);
                }
            }
            List<string> ids = GetAccountNames();
            if(ids.Count > 0)
			{
                SetDefaultAccount(ids[0]);
                return ids[0];
            }
            return defaultName;
        }

		/// <summary>
		/// Afterwards the named account alone carries '*'. For example, {"*a", "b"} with "b" gives
		/// {"a", "*b"}. If a name exists both plain and starred, the first one enumerated wins. An
		/// unknown name clears every star, still saves, and returns false.
		/// </summary>
		internal static bool SetDefaultAccount(string accountName)
        {
            if (StoreName == null)
            {
                Initialize();
            }
            string name = accountName;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in Tokens.Keys)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    continue;
                }
                if (key == "*" + name)
                {
                    found = true;
					if(!updated.ContainsKey("*" + name))
					{
						updated.Add(key, Tokens[key]);
					}
					continue;
                }
                if (key == name)
                {
                    found = true;
                    if (!updated.ContainsKey("*" + name))
                    {
                        updated.Add("*" + name, Tokens[key]);
                    }
                    continue;
                }
                if (key.StartsWith('*'))
				{
					if (!updated.ContainsKey(key.Substring(1)))
					{
						updated.Add(key.Substring(1), Tokens[key]);
					}
					continue;
				}
                if (updated.ContainsKey(key))
                {
                    continue;
                }
                updated.Add(key, Tokens[key]);
            }
            Tokens = updated;
            aeCore.AeQZ9g0b(StoreName, Tokens);
            return found;
        }

        internal static async Task<string> StartDeviceLogin(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            NameValueCollection headers = new NameValueCollection();
            StringBuilder body = new StringBuilder();
            body.Append(aeCore.g[2701]);
            body.Append(aeCore.Aex5xWw(ClientId));
            body.Append(aeCore.g[2702]).Append(aeCore.Aex5xWw(ClientToken));
            body.Append(aeCore.g[2703]);
            body.Append(Scope);
            return await aeCore.Ae6kKZ6v("POST", DeviceLoginUrl, null, headers, "application/x-www-form-urlencoded", body.ToString(), false, 60, cts);
        }

        /// <summary>
        /// Static initializers run once, on first use of the type, so later changes to
        /// Connector.Ae2xx0zY are not seen here or in LoginStatusUrl.
        /// </summary>
        private static string DeviceLoginUrl = Connector.Ae2xx0zY + "device/login";


        internal static string BuildStatusRequest(string code)
        {
            return aeCore.g[2701]
                + aeCore.Aex5xWw(ClientId)
                + aeCore.g[2702]
                + aeCore.Aex5xWw(ClientToken)
                + aeCore.g[2704]
                + code;
        }

        internal static string LoginStatusUrl = Connector.Ae2xx0zY + "device/login_status";

        private static string LastResponse = string.Empty;

        /// <summary>
        /// Success means the result has no g[46] entry. Cancellation and errors put their text
        /// there, with each error prefixed "!Error ".
        /// </summary>
        internal static async Task<Dictionary<string, string>> PollDeviceLogin(string code, CancellationTokenSource cts)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested)
            {
                result.Add(aeCore.g[46], aeCore.g[47]);
                return result;
            }
            string requestBody = BuildStatusRequest(code);
            string response = await aeCore.Ae6kKZ6v(
                "POST",
                LoginStatusUrl,
                null,
                null,
                "application/x-www-form-urlencoded",
                requestBody,
                false, 100, cts);
            // A plain substring test on the raw reply. Any reply without it is returned whole as
            // an error.
            if (response.Contains(aeCore.g[30]))
            {
                string accessToken = aeCore.AeKkyV(aeCore.g[30], response);
                if (string.IsNullOrEmpty(accessToken))
                {
                    result.Add(aeCore.g[46], "!Error " + aeCore.g[2999]);
                    return result;
                }
                int interval = 0;
                if (!int.TryParse(aeCore.AeKkyV(aeCore.g[61], response), out interval))
                {
                    result.Add(aeCore.g[46], "!Error " + aeCore.g[3000]);
                    return result;
                }
                string statusPage = await aeCore.Ae6kKZ6v(
                    "GET",
                    aeCore.g[2707] 
                    + accessToken,
                    null,
                    null,
                    "application/x-www-form-urlencoded",
                    requestBody,
                    false, 100, cts);
                if(statusPage.Contains(aeCore.g[2708]))
                {
                    result.Add(aeCore.g[46], "!Error " + aeCore.g[3001]);
                    return result;
                }
                // The result gets a token only from this exchange. If it lacks g[30], the result
                // holds neither a token nor an error. If it throws, the error is returned.
                try
                {
                    StringBuilder exchangeUrl = new StringBuilder();
                    exchangeUrl.Append(aeCore.g[2710]);
                    exchangeUrl.Append(aeCore.Aex5xWw(ClientId));
                    exchangeUrl.Append(aeCore.g[2711]);
                    exchangeUrl.Append(accessToken);
                    string exchangeResponse = await aeCore.Ae6kKZ6v(
                        "GET",
                        exchangeUrl.ToString(),
                        null, null, null, null, false, 100, cts);
                    if(exchangeResponse != null)
					{
						if(exchangeResponse.Contains(aeCore.g[30]))
						{
                            accessToken = aeCore.AeKkyV(aeCore.g[30], exchangeResponse);
                            result.Add(aeCore.g[30], accessToken);
                        }
					}
                }
                catch (Exception ex)
                {
                    result.Add(aeCore.g[46], "!Error " + ex.Message);
                    return result;
                }
                // Uses the exchanged token if there is one. Failures here are swallowed and never
                // turn the login into an error.
                string userId = string.Empty;
                try
                {
                    StringBuilder profileUrl = new StringBuilder(Connector.Ae2xx0zY + aeCore.g[2712]);
                    string profile = await aeCore.Ae6kKZ6v(
                            "GET",
                            profileUrl.ToString(),
                            aeCore.Aex4xwg(accessToken),
                            null, null, null, false, 100, cts);
					if(!string.IsNullOrEmpty(profile))
					{
						if(!profile.StartsWith('!'))
						{
							userId = aeCore.AeKkyV(aeCore.g[1165], profile);
                            string profileValue = aeCore.AeKkyV(aeCore.g[627], profile);
                            result.Add(aeCore.g[787], profileValue);
                            // g[787] is already in the result, so a failure of this call does not
                            // lose it.
                            await aeCore.Ae6kKZ6v(
                            "GET",
                            aeCore.g[2713]
                            + aeCore.Aex6vgv
                            + aeCore.g[2714]
                            + userId,
                            null, null, null, null, false, 100, cts);
                        }
                    }
                }
                catch
                {
                }
				return result;
            }
            result.Add(aeCore.g[46], "!Error " + response);
            return result;
        }
    }
}
