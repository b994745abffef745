/*
 * Keeps a static map of sign-in profiles, loaded lazily through raldaDex, runs an
 * authorization-code sign-in and renews access values from a stored refresh entry. Each profile
 * has a main key, where a leading '*' marks the default, plus companion keys made by appending one
 * of the three ProfileSuffixes to the unstarred name; these hold the expiry text, the refresh
 * value and a g[33] value. BuildAuthorizationRequest returns the sign-in URL and a request map,
 * which CompleteAuthorizationAsync reads back after awaiting the query from Aeb6yY;
 * ExchangeCodeAsync posts the code and turns the g[63] seconds into an expiry time.
 * GetUserNameAsync can add fields to that result and SaveTokens files it under a profile. After
 * that, GetTokenAsync posts the refresh value through PostFormAsync whenever the main entry is
 * missing, flagged by Ae4jxgj or forced. Each method that changes the map ends by handing it to
 * AeqqVB with StoreName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Specialized;

namespace PririTia.talnoTra {

    /// <summary>
    /// All members are static, so the map and settings are shared by the whole process and set up
    /// on first use.
    /// </summary>
    class BingAdsOAuth {
        /// <summary>
        /// Doubles as the initialized flag: most entry points call Initialize while this is null,
        /// and Initialize sets it from g[1390].
        /// </summary>
        private static string StoreName { get; set; } = null;
        /// <summary>
        /// Three suffixes that, appended to a profile's unstarred name, form its companion keys;
        /// keys ending in any of them are left out of GetProfileNames, and RemoveProfile deletes
        /// the profile's exact name-plus-suffix keys.
        /// </summary>
        private static List<string> ProfileSuffixes { get; set; }
        /// <summary>
        /// One map holds main entries, companion entries and any free keys written by SetValue.
        /// SaveTokens and GetTokenAsync store values passed through EncryptString, while SetValue
        /// stores the value exactly as given.
        /// </summary>
        private static Dictionary<string, string> Tokens = new Dictionary<string, string>();
        /// <summary>
        /// When true, BuildAuthorizationRequest puts a random state on the URL and in the request
        /// map, and CompleteAuthorizationAsync then refuses a query whose state differs.
        /// </summary>
        private static bool UseState = true;
        /// <summary>
        /// When true, the code challenge goes on the URL and the verifier goes into the request
        /// map, from where ExchangeCodeAsync appends it to the token request body.
        /// </summary>
        private static bool UseCodeChallenge = false;
        /// <summary>
        /// Handed to UrlEncode by the methods here; CompleteAuthorizationAsync also forwards it to
        /// ExchangeCodeAsync as its trace argument.
        /// </summary>
        internal static bool TraceTraffic = false;
        internal static string ApiUrl { get; set; }
        internal static string AuthorizeUrl { get; set; }
        internal static string TokenUrl { get; set; }
        internal static string UserInfoUrl { get; set; }
        /// <summary>
        /// Each place here that sends this value first passes it through AeX7v1b1b.
        /// </summary>
        internal static string ClientId { get; set; }
        /// <summary>
        /// Initialize sets this to null, so the refresh request in GetTokenAsync leaves out the
        /// g[31] field unless a secret is assigned later.
        /// </summary>
        internal static string ClientSecret { get; set; }
        internal static string Scope { get; set; }
        /// <summary>
        /// Reads every setting from g entries and loads the profile map; it runs on first use and
        /// again from BuildAuthorizationRequest whenever ClientId is empty.
        /// </summary>
        private static void Initialize() {
            StoreName = raldaDex.g[1390];
            ProfileSuffixes = new List<string>() { raldaDex.g[20], raldaDex.g[21], raldaDex.g[22] };
            ClientId = raldaDex.g[1391] + raldaDex.g[1392] + raldaDex.g[1393];
            ApiUrl = raldaDex.g[91];
            ClientSecret = null;
            Scope = raldaDex.g[1394];
            AuthorizeUrl = raldaDex.g[93];
            TokenUrl = raldaDex.g[94];
            UserInfoUrl = raldaDex.g[95];
            // Replaces the whole map, so anything put into Tokens before this call is lost.
            Tokens = raldaDex.Ae0q9jGV(StoreName);
        }

        /// <summary>
        /// Returns every key that ends with none of the suffixes, ordered by List.Sort. Names keep
        /// their '*', so the default appears as '*name', and free keys from SetValue are listed
        /// too. Example: keys 'b', '*a' and 'a' plus a suffix give '*a' and 'b'.
        /// </summary>
        internal static List<string> GetProfileNames() {
            if (StoreName == null) {
                Initialize();
            }
            List<string> results = new List<string>();
            foreach (string key in Tokens.Keys) {
                bool found = false;
                foreach (string profile_type in ProfileSuffixes) {
                    if (key.EndsWith(profile_type)) {
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    results.Add(key);
                }
            }
            results.Sort();
            return results;
        }
        /// <summary>
        /// True when the plain or starred main entry is non-empty; the expiry and refresh entries
        /// are not read, so the result ignores whatever the expiry entry holds. A null or empty
        /// name gives false.
        /// </summary>
        internal static bool HasToken(string profileName) {
            if (StoreName == null) {
                Initialize();
            }
            if (String.IsNullOrEmpty(profileName)) {
                return false;
            }
            // A leading '*' is dropped so callers may pass the name as GetProfileNames lists it;
            // the lookups below then try the plain key first and the starred key second.
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            string accessToken = null;
            if (Tokens.ContainsKey(profile_name)) {
                accessToken = Tokens[profile_name];
            } else if (Tokens.ContainsKey("*" + profile_name)) {
                accessToken = Tokens["*" + profile_name];
            }
            if (String.IsNullOrEmpty(accessToken)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the stored main entry, in its stored form, or null when it should not be used as
        /// is. It never contacts the server and never writes the map, unlike GetTokenAsync.
        /// </summary>
        internal static string GetValidToken(string profileName) {
            if (StoreName == null) {
                Initialize();
            }
            if (String.IsNullOrEmpty(profileName)) {
                return null;
            }
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            string accessToken = null;
            if (Tokens.ContainsKey(profile_name)) {
                accessToken = Tokens[profile_name];
            } else if (Tokens.ContainsKey("*" + profile_name)) {
                accessToken = Tokens["*" + profile_name];
            }
            string expiration = null;
            // Companion keys always use the unstarred name plus suffix, even for the default
            // profile, because SetDefaultProfile only stars the main key.
            if (Tokens.ContainsKey(profile_name + raldaDex.g[20])) {
                expiration = raldaDex.AeX7v1b1b(Tokens[profile_name + raldaDex.g[20]]);
            }
            string refreshToken = null;
            if (Tokens.ContainsKey(profile_name + raldaDex.g[21])) {
                refreshToken = raldaDex.AeX7v1b1b(Tokens[profile_name + raldaDex.g[21]]);
            }
            // No expiry but a refresh entry forces null so the caller renews. With neither entry
            // the stored value is returned unchanged, and with an expiry the value is dropped only
            // when Ae4jxgj returns true.
            if (String.IsNullOrEmpty(expiration)) {
                if (!String.IsNullOrEmpty(refreshToken)) {
                    accessToken = null;
                }
            }
            else {
                if(raldaDex.Ae4jxgj(expiration)) {
                    accessToken = null;
                }
            }
            return accessToken;
        }
        /// <summary>
        /// Applies the same checks as GetValidToken plus forceRefresh. If the result is empty and a
        /// refresh entry exists, it posts a renewal and stores what comes back. Returns the new
        /// value in EncryptString form or the still usable stored value. It returns null when
        /// cancelled, when the name is empty, or when there is nothing to use and no g[1] field
        /// arrives.
        /// </summary>
        internal static async Task<string> GetTokenAsync(string profileName, bool forceRefresh, System.Threading.CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            if (StoreName == null) {
                Initialize();
            }
            if (String.IsNullOrEmpty(profileName)) {
                return null;
            }
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            string accessToken = null;
            if (Tokens.ContainsKey(profile_name)) {
                accessToken = Tokens[profile_name];
            } else if (Tokens.ContainsKey("*" + profile_name)) {
                accessToken = Tokens["*" + profile_name];
            }
            string expiration = null;
            if (Tokens.ContainsKey(profile_name + raldaDex.g[20])) {
                expiration = raldaDex.AeX7v1b1b(Tokens[profile_name + raldaDex.g[20]]);
            }
            string refreshToken = null;
            if (Tokens.ContainsKey(profile_name + raldaDex.g[21])) {
                // Unlike the expiry entry, the refresh entry stays in stored form here and is
                // passed through AeX7v1b1b only when the request is built.
                refreshToken = Tokens[profile_name + raldaDex.g[21]];
            }
            if (String.IsNullOrEmpty(expiration)) {
                if (!String.IsNullOrEmpty(refreshToken)) {
                    accessToken = null;
                }
            }
            else {
                if (raldaDex.Ae4jxgj(expiration)) {
                    accessToken = null;
                }
            }
            // forceRefresh only leads to a request when a refresh entry exists; without one the
            // method simply returns null.
            if (forceRefresh) {
                accessToken = null;
            }
            if (String.IsNullOrEmpty(accessToken) && !String.IsNullOrEmpty(refreshToken)) {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add(raldaDex.g[28], raldaDex.g[29]);
                parameters.Add(raldaDex.g[29], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(refreshToken), TraceTraffic));
                parameters.Add(raldaDex.g[30], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(ClientId), TraceTraffic));
                parameters.Add(raldaDex.g[34], raldaDex.UrlEncode(Scope, TraceTraffic));
                if(!String.IsNullOrEmpty(ClientSecret)) {
                    parameters.Add(raldaDex.g[31], raldaDex.UrlEncode(raldaDex.AeX7v1b1b(ClientSecret), TraceTraffic));
                }
                // PostFormAsync does not URL-encode the values, so they are encoded here before
                // being placed in this map.
                Dictionary<string, string> response = await PostFormAsync(TokenUrl, parameters, cts).ConfigureAwait(false);
                // Without a g[1] field, which includes a PostFormAsync error under g[47] or its
                // empty map on cancellation, accessToken stays null and is returned. The new value
                // only replaces an existing main entry; a profile without one gets no new main
                // entry.
                if (response.ContainsKey(raldaDex.g[1])) {
                    accessToken = raldaDex.EncryptString(response[raldaDex.g[1]]);
                    if (Tokens.ContainsKey(profile_name)) {
                        Tokens[profile_name] = accessToken;
                    } else if (Tokens.ContainsKey("*" + profile_name)) {
                        Tokens["*" + profile_name] = accessToken;
                    }
                }
                // Any renewal response with an expiry value overwrites or adds the suffixed expiry
                // entry. A refresh token in the response replaces the stored one.
                if (response.ContainsKey(raldaDex.g[32])) {
                    if (Tokens.ContainsKey(profile_name + raldaDex.g[20])) {
                        Tokens[profile_name + raldaDex.g[20]] = raldaDex.EncryptString(response[raldaDex.g[32]]);
                    }
                    else {
                        Tokens.Add(profile_name + raldaDex.g[20], raldaDex.EncryptString(response[raldaDex.g[32]]));
                    }
                }
                if (response.ContainsKey(raldaDex.g[29])) {
                    Tokens[profile_name + raldaDex.g[21]] = raldaDex.EncryptString(response[raldaDex.g[29]]);
                }
                // Written back after every renewal attempt, even when the response carried nothing
                // usable.
                raldaDex.AeqqVB(StoreName, Tokens);
            }
            return accessToken;
        }
        /// <summary>
        /// Looks up any key, plain first and then with a '*' prefix. Unlike the profile methods it
        /// does not strip a '*' from the argument, and it returns the value exactly as stored, or
        /// null.
        /// </summary>
        internal static string GetValue(string key) {
            if (StoreName == null) {
                Initialize();
            }
            if (Tokens.ContainsKey(key)) {
                return Tokens[key];
            }
            if (Tokens.ContainsKey("*" + key)) {
                return Tokens["*" + key];
            }
            return null;
        }
        /// <summary>
        /// Replaces the plain or starred entry if either exists, otherwise adds the plain key, then
        /// writes the map; it returns true in every case. A key ending in a suffix acts as that
        /// profile's companion entry, and any other new key shows up in GetProfileNames.
        /// </summary>
        internal static bool SetValue(string key, string value) {
            if (StoreName == null) {
                Initialize();
            }
            if (Tokens.ContainsKey(key)) {
                Tokens[key] = value;
            } else if (Tokens.ContainsKey("*" + key)) {
                Tokens["*" + key] = value;
            } else {
                Tokens.Add(key, value);
            }
            raldaDex.AeqqVB(StoreName, Tokens);
            return true;
        }
        /// <summary>
        /// Files a token response under a profile, each value passed through EncryptString: g[1]
        /// goes to the main entry, g[32] to the g[20] companion, g[29] to g[21] and g[33] to g[22].
        /// Fields missing from parameters leave existing entries untouched. Returns the stored
        /// access value, or null without g[1]. profileName must not be null, because StartsWith is
        /// called on it.
        /// </summary>
        internal static string SaveTokens(string profileName, Dictionary<string, string> parameters) {
            if (StoreName == null) {
                Initialize();
            }
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            string accessToken = null;
            if (parameters.ContainsKey(raldaDex.g[1])) {
                accessToken = raldaDex.EncryptString(parameters[raldaDex.g[1]]);
                if (Tokens.ContainsKey(profile_name)) {
                    Tokens[profile_name] = accessToken;
                } else if (Tokens.ContainsKey("*" + profile_name)) {
                    Tokens["*" + profile_name] = accessToken;
                }
                else {
                    // A new profile is added under the name as passed, '*' included; for a starred
                    // name, SetDefaultProfile below keeps that star and strips it from every other
                    // key.
                    Tokens.Add(profileName, accessToken);
                }
            }
            if (parameters.ContainsKey(raldaDex.g[32])) {
                if (Tokens.ContainsKey(profile_name + raldaDex.g[20])) {
                    Tokens[profile_name + raldaDex.g[20]] = raldaDex.EncryptString(parameters[raldaDex.g[32]]);
                }
                else {
                    Tokens.Add(profile_name + raldaDex.g[20], raldaDex.EncryptString(parameters[raldaDex.g[32]]));
                }
            }
            if (parameters.ContainsKey(raldaDex.g[29])) {
                if (Tokens.ContainsKey(profile_name + raldaDex.g[21])) {
                    Tokens[profile_name + raldaDex.g[21]] = raldaDex.EncryptString(parameters[raldaDex.g[29]]);
                }
                else {
                    Tokens.Add(profile_name + raldaDex.g[21], raldaDex.EncryptString(parameters[raldaDex.g[29]]));
                }
            }
            if (parameters.ContainsKey(raldaDex.g[33])) {
                if (Tokens.ContainsKey(profile_name + raldaDex.g[22])) {
                    Tokens[profile_name + raldaDex.g[22]] = raldaDex.EncryptString(parameters[raldaDex.g[33]]);
                }
                else {
                    Tokens.Add(profile_name + raldaDex.g[22], raldaDex.EncryptString(parameters[raldaDex.g[33]]));
                }
            }
            // A starred name makes this profile the default. Because SetDefaultProfile also writes
            // the map, only one branch calls AeqqVB. A starred name with no main entry still
            // removes the '*' from the current default.
            if (profileName.StartsWith('*')) {
                SetDefaultProfile(profileName);
            } else {
                raldaDex.AeqqVB(StoreName, Tokens);
            }
            return accessToken;
        }
        /// <summary>
        /// Rebuilds Tokens without the profile's plain and starred main entries and its three
        /// companion entries, then writes the map. Returns true only if a main entry existed,
        /// though companion entries are removed either way. Blank or whitespace keys are dropped
        /// too. Removing the default leaves no starred key, so the next GetDefaultProfile picks the
        /// first listed name.
        /// </summary>
        internal static bool RemoveProfile(string profileName) {
            if (StoreName == null) {
                Initialize();
            }
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            bool found = false;
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (string name in Tokens.Keys) {
                if (!String.IsNullOrWhiteSpace(name)) {
                    if (name == ("*" + profile_name)) {
                        found = true;
                    } else if (name == profile_name) {
                        found = true;
                    } else {
                        bool isProfileEntry = false;
                        foreach (string profile_type in ProfileSuffixes) {
                            if (name == (profile_name + profile_type)) {
                                isProfileEntry = true;
                                break;
                            }
                        }
                        if (!isProfileEntry) {
                            if (!remaining.ContainsKey(name)) {
                                remaining.Add(name, Tokens[name]);
                            }
                        }
                    }
                }
            }
            Tokens = remaining;
            raldaDex.AeqqVB(StoreName, Tokens);
            return found;
        }
        /// <summary>
        /// Returns the starred key without its '*'. With no starred key it marks the first name
        /// from GetProfileNames as default, so this getter can write the map. Example: keys 'b' and
        /// 'a' make 'a' the default and return it. With no profiles it returns null.
        /// </summary>
        internal static string GetDefaultProfile() {
            if (StoreName == null) {
                Initialize();
            }
            // If several keys carry a '*', the first one the enumeration reaches wins.
            foreach (string name in Tokens.Keys) {
                if (name.StartsWith('*')) {
                    return name.Substring(1);
                }
            }
            List<string> profiles = GetProfileNames();
            if(profiles.Count > 0) {
                SetDefaultProfile(profiles[0]);
                return profiles[0];
            }
            return null;
        }
        /// <summary>
        /// Rebuilds Tokens so the named profile's main key carries the '*' and every other key
        /// loses its '*', then writes the map. Returns whether the profile was found; an unknown
        /// name still clears the current default. Example: keys '*a' and 'b' with
        /// SetDefaultProfile("b") become 'a' and '*b'.
        /// </summary>
        internal static bool SetDefaultProfile(string profileName) {
            if (StoreName == null) {
                Initialize();
            }
            string profile_name = profileName;
            if (profile_name.StartsWith('*')) {
                profile_name = profile_name.Substring(1);
            }
            bool found = false;
            Dictionary<string, string> remaining = new Dictionary<string, string>();
            foreach (string name in Tokens.Keys) {
                if (!String.IsNullOrWhiteSpace(name)) {
                    if (name == ("*" + profile_name)) {
                        found = true;
                        // If both the plain and starred forms exist, only the one met first is
                        // kept; the same guard settles a stripped key that collides with an
                        // existing plain key.
                        if (!remaining.ContainsKey("*" + profile_name)) {
                            remaining.Add("*"+profile_name, Tokens[name]);
                        }
                    } else if (name == profile_name) {
                        found = true;
                        if (!remaining.ContainsKey("*" + profile_name)) {
                            remaining.Add("*" + profile_name, Tokens[name]);
                        }
                    } else if (name.StartsWith('*')) {
                        if (!remaining.ContainsKey(name.Substring(1))) {
                            remaining.Add(name.Substring(1), Tokens[name]);
                        }
                    } else {
                        if (!remaining.ContainsKey(name)) {
                            remaining.Add(name, Tokens[name]);
                        }
                    }
                }
            }
            Tokens = remaining;
            raldaDex.AeqqVB(StoreName, Tokens);
            return found;
        }

        /// <summary>
        /// Builds the authorization URL and the request map that CompleteAuthorizationAsync reads.
        /// The map holds the redirect URI under g[39], the state under g[43] if UseState is set,
        /// the verifier under g[45] if UseCodeChallenge is set, and the URL under g[46]. When
        /// AeJ7qgB gives no redirect URI, an empty map is returned.
        /// </summary>
        internal static Dictionary<string, string> BuildAuthorizationRequest() {
            if (String.IsNullOrEmpty(ClientId)) {
                Initialize();
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>() { { raldaDex.g[30],  raldaDex.AeX7v1b1b(ClientId) }, { raldaDex.g[34],  Scope}, { raldaDex.g[35],  raldaDex.g[36] }, { raldaDex.g[1395],  raldaDex.g[1396] }, { raldaDex.g[37],  raldaDex.g[1397] } };
            Dictionary<string, string> request = new Dictionary<string, string>();
            // The state is the Ae6j0zv4g output without its first four characters. The verifier
            // and challenge are produced on every call, but only used when UseCodeChallenge is on.
            string state = raldaDex.Ae6j0zv4g(32u).Substring(4);
            string codeVerifier = raldaDex.Ae6j0zv4g(32u);
            string codeChallenge = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));

            string redirectUri = raldaDex.AeJ7qgB();
            if(String.IsNullOrEmpty(redirectUri)) {
                return request;
            }
            request.Add(raldaDex.g[39], redirectUri);

            // URL shape: AuthorizeUrl, then g[40], then g[41] with the encoded redirect URI, then
            // '&key=value' for each parameter with only the values encoded, then the optional
            // state and challenge parts.
            StringBuilder auth = new StringBuilder(AuthorizeUrl);
            auth.Append(raldaDex.g[40]);
            auth.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, TraceTraffic));
            foreach (string key in parameters.Keys) {
                auth.Append('&').Append(key);
                auth.Append('=').Append(raldaDex.UrlEncode(parameters[key], TraceTraffic));
            }
            if (UseState) {
                auth.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(state, TraceTraffic));
                request.Add(raldaDex.g[43], state);
            }
            if (UseCodeChallenge) {
                auth.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(codeChallenge, TraceTraffic));
                request.Add(raldaDex.g[45], codeVerifier);
            }
            request.Add(raldaDex.g[46], auth.ToString());
            return request;
        }

        /// <summary>
        /// Awaits the query from Aeb6yY and trades its code for tokens through ExchangeCodeAsync.
        /// Failure shows as a g[47] entry in the result; success is a map with g[1] and no g[47].
        /// request must contain g[39], otherwise the indexer throws KeyNotFoundException before the
        /// try block. ClientId, ClientSecret, Scope and TokenUrl are used without calling
        /// Initialize.
        /// </summary>
        internal static async Task<Dictionary<string, string>> CompleteAuthorizationAsync(Dictionary<string, string> request, System.Threading.CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Already cancelled: returns an empty map with no g[47] entry, and StopSignInListener
            // is not called.
            if (cts.IsCancellationRequested) {
                return result;
            }
            string redirectUri = request[raldaDex.g[39]];
            string state = null;
            if (request.ContainsKey(raldaDex.g[43])) {
                state = request[raldaDex.g[43]];
            }
            string codeVerifier = null;
            if (request.ContainsKey(raldaDex.g[45])) {
                codeVerifier = request[raldaDex.g[45]];
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>() { { raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId) }, { raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret) }, { raldaDex.g[34], Scope } };

            string err = null;
            // Every exit from this try block, the catch included, calls StopSignInListener first.
            try {
                NameValueCollection query = await raldaDex.Aeb6yY(cts).ConfigureAwait(false);
                // Early returns inside the try carry their own messages, so a cancellation noticed
                // here reports g[48] rather than the g[55] set further down.
                if(cts.IsCancellationRequested) {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], raldaDex.g[48]);
                    return result;
                }
                if (query == null) {
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);
                    return result;
                }
                // A non-empty g[47] field in the query ends the flow at once and is returned with
                // a '!' prefix, followed by the g[50] description.
                string code = query[raldaDex.g[47]];
                if (!String.IsNullOrEmpty(code)) {
                    string description = query[raldaDex.g[50]];
                    raldaDex.StopSignInListener();
                    result.Add(raldaDex.g[47], "!" + code + " " + description);
                    return result;
                }
                string authCode = query[raldaDex.g[51]];
                // When a state was issued, a mismatched state blanks the code, so no exchange is
                // made and g[52] is reported.
                if (!String.IsNullOrEmpty(state)) {
                    if (query[raldaDex.g[43]] != state) {
                        authCode = null;
                    }
                }
                if (String.IsNullOrEmpty(authCode)) {
                    err = raldaDex.g[52];
                } else {
                    result = await ExchangeCodeAsync(authCode, redirectUri, codeVerifier, TokenUrl, parameters, TraceTraffic, cts).ConfigureAwait(false);
                    if(cts.IsCancellationRequested) {
                        err = raldaDex.g[48];
                    }
                }
                raldaDex.StopSignInListener();
            } catch (Exception e) {
                raldaDex.StopSignInListener();
                result.Add(raldaDex.g[47], raldaDex.g[1398] + e?.Message);
            }
            // Cancellation noticed at this point replaces everything gathered so far with a single
            // g[55] entry.
            if (cts.IsCancellationRequested) {
                result.Clear();
                result.Add(raldaDex.g[47], raldaDex.g[55]);
                return result;
            }
            // err never overrides an error that ExchangeCodeAsync or the catch already placed in
            // result.
            if (!string.IsNullOrEmpty(err)) {
                if (!result.ContainsKey(raldaDex.g[47])) {
                    result.Add(raldaDex.g[47], err);
                }
            }
            if (result.ContainsKey(raldaDex.g[47])) {
                return result;
            }
            // A reply with neither g[1] nor an error still counts as a failure and is reported as
            // g[56].
            if (!result.ContainsKey(raldaDex.g[1])) {
                err = raldaDex.g[56];
                result.Add(raldaDex.g[47], err);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Acts only when tokenResponse has g[1]: it fetches UserInfoUrl with that value passed
        /// through EncryptString, copies each non-null field into tokenResponse in place, and picks
        /// a name. Returns null when cancelled or when g[1] is missing.
        /// </summary>
        internal static async Task<string> GetUserNameAsync(Dictionary<string, string> tokenResponse, System.Threading.CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            string userName = null;
            if (tokenResponse.ContainsKey(raldaDex.g[1])) {
                Dictionary<string, string> userInfo = new Dictionary<string, string>();
                string accessToken = raldaDex.EncryptString(tokenResponse[raldaDex.g[1]]);
                // A failed fetch, whether a '!' reply, an empty reply or an exception, leaves
                // userInfo empty, so only fields already in tokenResponse are consulted.
                try {
                    string json = await raldaDex.SendRequestAsync("GET", UserInfoUrl, accessToken, null, null, null, false, 10, cts).ConfigureAwait(false);
                    if (!cts.IsCancellationRequested) {
                        if (!string.IsNullOrEmpty(json)) {
                            if (!json.StartsWith('!')) {
                                Dictionary<string, object> values = raldaDex.JsonFields(json);
                                foreach (string key in values.Keys) {
                                    if (values[key] != null) {
                                        userInfo.Add(key, values[key].ToString());
                                    }
                                }
                            }
                        }
                    }
                } catch { }

                foreach (string key in userInfo.Keys) {
                    // Add throws ArgumentException when a fetched field has a key already in
                    // tokenResponse, and this loop sits outside the try.
                    tokenResponse.Add(key, userInfo[key]);
                    if (key == raldaDex.g[99]) {
                        userName = userInfo[key];
                    }
                }
                // A non-empty g[99] wins, and g[100] is read only when g[99] is absent. Example:
                // g[99] empty and g[100] "x" returns the empty string.
                if (tokenResponse.ContainsKey(raldaDex.g[99])) {
                    if (!string.IsNullOrEmpty(tokenResponse[raldaDex.g[99]])) {
                        userName = tokenResponse[raldaDex.g[99]];
                    }
                } else if (tokenResponse.ContainsKey(raldaDex.g[100])) {
                    userName = tokenResponse[raldaDex.g[100]];
                }
            }
            return userName;
        }
        /// <summary>
        /// Posts formData as a form body and flattens the JSON reply into strings. An empty reply
        /// gives g[62] under g[47], and a '!' reply is stored under g[47] unchanged. Cancellation
        /// gives an empty map. Example: a=1 and b=x%20y are sent as a=1&amp;b=x%20y.
        /// </summary>
        internal static async Task<Dictionary<string, string>> PostFormAsync(string url, Dictionary<string, string> formData, System.Threading.CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) {
                return result;
            }
            try {
                StringBuilder body = new StringBuilder();
                foreach (string key in formData.Keys) {
                    if (body.Length > 0) {
                        body.Append('&');
                    }
                    body.Append(key + "=" + formData[key]);
                }

                string response = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    return result;
                }
                if (String.IsNullOrEmpty(response)) {
                    result.Add(raldaDex.g[47], raldaDex.g[62]);
                }
                else {
                    if (response.StartsWith('!')) {
                        result.Add(raldaDex.g[47], response);
                    } else {
                        Dictionary<string, object> values = raldaDex.JsonFields(response);
                        foreach (string key in values.Keys) {
                            // The g[63] field becomes a local time under g[32], formatted with
                            // g[64]. Values above 300 lose 300 seconds, so 3600 becomes now plus
                            // 3300 seconds. Values of 300 or less are used unchanged, and a
                            // non-integer value is dropped.
                            if (key == raldaDex.g[63]) {
                                int seconds = 0;
                                if (int.TryParse(values[key].ToString(), out seconds)) {
                                    if(seconds > 300) {
                                        seconds -= 300;
                                    }
                                    DateTime expires = DateTime.Now.AddSeconds(seconds);
                                    string expiresText = expires.ToString(raldaDex.g[64]);
                                    result.Add(raldaDex.g[32], expiresText);
                                }
                            } else {
                                result.Add(key, values[key].ToString());
                            }
                        }
                    }
                }
            } catch { }
            // After any caught exception, such as a null JSON value reaching ToString, the map
            // holds only the fields added so far and no g[47] entry.
            return result;
        }

        /// <summary>
        /// Sends a GET to url with accessToken and returns the reply's JSON fields as strings.
        /// Unlike PostFormAsync it reports no errors: cancellation, an empty or '!' reply and
        /// exceptions give an empty or partial map without g[47]. No field is turned into an
        /// expiry.
        /// </summary>
        internal static async Task<Dictionary<string, string>> GetJsonAsync(string url, string accessToken, System.Threading.CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) {
                return result;
            }
            try {
                string response = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(false);
                if (!cts.IsCancellationRequested) {
                    if (!String.IsNullOrEmpty(response)) {
                        if (!response.StartsWith('!')) {
                            Dictionary<string, object> values = raldaDex.JsonFields(response);
                            foreach (string key in values.Keys) {
                                result.Add(key, values[key].ToString());
                            }
                        }
                    }
                }
            } catch { }
            return result;
        }

        /// <summary>
        /// Posts the code to tokenUrl and parses the reply, applying the same g[63] to g[32]
        /// conversion as PostFormAsync. The body is g[65] with the raw code, then g[66], then
        /// '&amp;key=value' with encoded values, then, when given, the encoded redirect URI after
        /// g[41] and the raw verifier after g[67]. Errors go under g[47]: g[48], g[68], the '!'
        /// reply, or g[1398] plus the exception message.
        /// </summary>
        internal static async Task<Dictionary<string, string>> ExchangeCodeAsync(string code, string redirectUri, string codeVerifier, string tokenUrl, Dictionary<string, string> parameters, bool trace, System.Threading.CancellationTokenSource cts) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (cts.IsCancellationRequested) {
                return result;
            }
            string err = null;
            try {
                StringBuilder body = new StringBuilder();
                body.Append(raldaDex.g[65]).Append(code);
                body.Append(raldaDex.g[66]);
                foreach (string key in parameters.Keys) {
                    body.Append('&');
                    body.Append(key).Append('=');
                    body.Append(raldaDex.UrlEncode(parameters[key], trace));
                }
                if (!String.IsNullOrEmpty(redirectUri)) {
                    body.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, trace));
                }
                if (!String.IsNullOrEmpty(codeVerifier)) {
                    body.Append(raldaDex.g[67]).Append(codeVerifier);
                }

                string response = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded", body.ToString(), false, 100, cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested) {
                    err = raldaDex.g[48];
                }
                else {
                    if (String.IsNullOrEmpty(response)) {
                        err = raldaDex.g[68];
                    } else {
                        if (response.StartsWith('!')) {
                            err = response;
                        } else {
                            Dictionary<string, object> values = raldaDex.JsonFields(response);
                            foreach (string key in values.Keys) {
                                if (key == raldaDex.g[63]) {
                                    int seconds = 0;
                                    if (int.TryParse(values[key].ToString(), out seconds)) {
                                        if (seconds > 300) {
                                            seconds -= 300;
                                        }
                                        DateTime expires = DateTime.Now.AddSeconds(seconds);
                                        string expiresText = expires.ToString(raldaDex.g[64]);
                                        result.Add(raldaDex.g[32], expiresText);
                                    }
                                } else {
                                    // A JSON field named g[47] also lands under that key, so
                                    // CompleteAuthorizationAsync reports it as an error.
                                    result.Add(key, values[key].ToString());
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(err)) {
                    if (!result.ContainsKey(raldaDex.g[47])) {
                        result.Add(raldaDex.g[47], err);
                    }
                }
            } catch (Exception e) {
                // Fields parsed before the exception stay in the result beside this error entry.
                result.Add(raldaDex.g[47], raldaDex.g[1398] + e?.Message);
            }
            return result;
        }
    }
}
