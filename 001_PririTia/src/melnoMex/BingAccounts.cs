using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
#pragma warning disable
 
namespace PririTia.melnoMex
{
      /// <summary>
      /// Account keys map to stored tokens. A leading '*' marks the default account, and
      /// SetDefaultAccount leaves at most one key starred. Lookups accept a name with or without
      /// the star.
      /// </summary>
      class BingAccounts
    {
      
        static string StoreName { get; set; } = null;

        static List<string> ExcludedSuffixes { get; set; }

        private static Dictionary<string, string> accounts = new Dictionary<string, string>();

        /// <summary>
        /// Runs lazily from every public member. A non-null StoreName is the only sign that the
        /// accounts are already loaded.
        /// </summary>
        static void Initialize()
        {
            StoreName = aeCore.g[2185];
            ExcludedSuffixes = new List<string>() { aeCore.g[2186] };

            accounts = aeCore.Ae0q9jGV(StoreName);
        }

        internal static List<string> GetAccountNames()
        {
            if (StoreName == null)
            {
                Initialize();
            }

            List<string> names = new List<string>();
            // Starred keys are listed with their '*' kept. Keys that end in an excluded suffix are
            // hidden because they are helper entries, not accounts.
            foreach (string account in accounts.Keys)
            {
                bool excluded = false;
                foreach (string suffix in ExcludedSuffixes)
                {
                    if (account.EndsWith(suffix))
                    {
                        excluded = true;
                        break;
                    }
                }

                if (!excluded)
                {
                    names.Add(account);
                }
            }

            // Sorting with the default string comparer fixes which name GetDefaultAccount picks as
            // a fallback.
            names.Sort();
            return names;
        }

        internal static bool HasToken(string account)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            if (string.IsNullOrEmpty(account))
            {
                return false;
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;

            // When both "x" and "*x" exist, the unstarred entry wins.
            if (accounts.ContainsKey(name))
            {
                token = accounts[name];
            }
            else if (accounts.ContainsKey("*" + name))
            {
                token = accounts["*" + name];
            }

            // A stored empty token counts the same as no token.
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }
            return true;
        }

        internal static string GetToken(string account)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            if (string.IsNullOrEmpty(account))
            {
                return null;
            }


            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;

            if (accounts.ContainsKey(name))
            {
                token = accounts[name];
            }
            else if (accounts.ContainsKey("*" + name))
            {
                token = accounts["*" + name];
            }


            return token;
        }

        internal static async Task<string> GetTokenAsync(string account, bool refresh, System.Threading.CancellationTokenSource cts)
        {
            // Cancellation is checked only on entry. Otherwise this returns the same stored token
            // as GetToken.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (StoreName == null)
            {
                Initialize();
            }

            if (string.IsNullOrEmpty(account))
            {
                return null;
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;

            if (accounts.ContainsKey(name))
            {
                token = accounts[name];
            }
            else if (accounts.ContainsKey("*" + name))
            {
                token = accounts["*" + name];
            }


            return token;
        }


        internal static string GetValue(string key)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            if (accounts.ContainsKey(key))
            {
                return accounts[key];
            }
            else if (accounts.ContainsKey("*" + key))
            {
                return accounts["*" + key];
            }


            return null;
        }

        /// <summary>
        /// Always returns true and always writes the store. A new key is added without a star, but
        /// an existing starred entry is updated in place.
        /// </summary>
        internal static bool SetValue(string key, string value)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            if (accounts.ContainsKey(key))
            {
                accounts[key] = value;
            }
            else if (accounts.ContainsKey("*" + key))
            {
                accounts["*" + key] = value;
            }
            else
            {
                accounts.Add(key, value);
            }
            aeCore.AeqqVB(StoreName, accounts);
            return true;
        }

        /// <summary>
        /// The account must not be null. If the response has no entry under aeCore.g[1], nothing is
        /// stored and null is returned, but the store is still written or the default still set.
        /// </summary>
        internal static string SaveToken(string account, Dictionary<string, string> response)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            string token = null;
            if (response.ContainsKey(aeCore.g[1]))
            {
                // The value stored and returned is what EncryptString makes of the response entry, not
                // the raw entry.
                token = aeCore.EncryptString(response[aeCore.g[1]]);
                if (accounts.ContainsKey(name))
                {
                    accounts[name] = token;
                }
                else if (accounts.ContainsKey("*" + name))
                {
                    accounts["*" + name] = token;
                }
                else
                {
                    // A new account is added under the name as given, so a '*' here is kept as the
                    // default marker.
                    accounts.Add(account, token);
                }
            }
            if (account.StartsWith('*'))
            {
                // SetDefaultAccount writes the store itself, so only the other branch writes it
                // here.
                SetDefaultAccount(account);
            }
            else
            {
                aeCore.AeqqVB(StoreName, accounts);
            }
            return token;
        }

        internal static bool RemoveAccount(string account)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }
            // Removes the plain entry, the starred entry and every name+suffix helper entry. Blank
            // keys are dropped on rebuild. The store is written even when nothing matched.
            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in accounts.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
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
                        bool excluded = false;
                        foreach (string suffix in ExcludedSuffixes)
                        {
                            if (key == name + suffix)
                            {
                                excluded = true;
                                break;
                            }
                        }
                        if (!excluded)
                        {
                            if (!updated.ContainsKey(key))
                            {
                                updated.Add(key, accounts[key]);
                            }
                        }
                    }
                }
            }

            accounts = updated;
            aeCore.AeqqVB(StoreName, accounts);
            return found;
        }

        internal static string GetDefaultAccount()
        {
            if (StoreName == null)
            {
                Initialize();
            }

            foreach (string key in accounts.Keys)
            {
                // The star is stripped, so callers get the bare account name.
                if (key.StartsWith('*'))
                {
                    return key.Substring(1);
                }
            }

            List<string> names = GetAccountNames();
            if (names.Count > 0)
            {
                // No key is starred, so the first sorted name is made default and persisted.
                // Returns null when there are no visible accounts.
                SetDefaultAccount(names[0]);
                return names[0];
            }

            return null;
        }


        /// <summary>
        /// Rebuilds the map so only the target carries the star. Example: {"*a":t1,"b":t2} with "b"
        /// gives {"a":t1,"*b":t2}. An unknown name leaves no default and returns false.
        /// </summary>
        internal static bool SetDefaultAccount(string account)
        {
            if (StoreName == null)
            {
                Initialize();
            }

            string name = account;
            if (name.StartsWith('*'))
            {
                name = name.Substring(1);
            }

            bool found = false;
            Dictionary<string, string> updated = new Dictionary<string, string>();
            foreach (string key in accounts.Keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    if (key == "*" + name)
                    {
                            found = true;
                        if (!updated.ContainsKey("*" + name))
                        {
                            updated.Add(key, accounts[key]);
                        }
                    }
                    else if (key == name)
                    {
                        found = true;
                        if (!updated.ContainsKey("*" + name))
                        {
                            updated.Add("*" + name, accounts[key]);
                        }
                    }
                    else if (key.StartsWith('*'))
                    {
                        // If "x" and "*x" both exist, whichever is enumerated first keeps its
                        // value.
                        if (!updated.ContainsKey(key.Substring(1)))
                        {
                            updated.Add(key.Substring(1), accounts[key]);
                        }
                    }
                    else
                    {
                        if (!updated.ContainsKey(key))
                        {
                            updated.Add(key, accounts[key]);
                        }
                    }
                }
            }

            accounts = updated;
            aeCore.AeqqVB(StoreName, accounts);
            return found;
        }
    }
}
