/*
 * Keeps a per-account dictionary of token strings, loaded once from a named store by raldaDex and
 * written back with raldaDex.AeqqVB after each change. An account's own entry holds its token, and
 * a leading '*' on that key marks the default account. Helper values are kept under the account
 * name plus one of four key suffixes. Every public entry point first calls Initialize when
 * StoreName is still null. It then reads or updates Tokens through the plain key, falling back to
 * the starred key. BuildAuthorizationRequest, AuthorizeAsync, GetUserInfoAsync and SaveTokens
 * cover sign-in. GetAccessTokenAsync renews a token from the stored helper values through
 * PostFormAsync.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace PririTia.brabeBex {
	internal class AdWordsAuth {
		/// <summary>
		/// The four suffixes that mark helper keys; GetAccounts hides such keys and RemoveAccount
		/// deletes them together with the account.
		/// </summary>
		private static List<string> KeySuffixes {
			get;
			set;
		}
		private static string AuthorizeUrl {
			get;
			set;
		}
		private static string TokenUrl {
			get;
			set;
		}
		private static string UserInfoUrl {
			get;
			set;
		}
		/// <summary>
		/// Held in stored form and passed through raldaDex.AeX7v1b1b each time it is sent.
		/// </summary>
		private static string ClientId {
			get;
			set;
		}
		private static string ClientSecret {
			get;
			set;
		}
		/// <summary>
		/// Space-separated; AuthorizeAsync splits on ' ' to check each requested scope.
		/// </summary>
		private static string Scopes {
			get;
			set;
		}
		internal static string DeveloperToken {
			get;
			set;
		}
		/// <summary>
		/// Loads every setting, then replaces Tokens with the dictionary read from StoreName;
		/// setting StoreName first marks the class as initialized.
		/// </summary>
		private static void Initialize() {
			StoreName = raldaDex.g[3518];
			KeySuffixes = new List<string>() { raldaDex.g[20], raldaDex.g[21], raldaDex.g[3519], raldaDex.g[22] };
			ClientId = raldaDex.g[3520] + raldaDex.g[3521] + raldaDex.g[3522] + raldaDex.g[3523] + raldaDex.g[3524];
			ClientSecret = raldaDex.g[3525] + raldaDex.g[3526];
			Scopes = raldaDex.g[3527] + " " + raldaDex.g[24];
			AuthorizeUrl = raldaDex.g[25];
			TokenUrl = raldaDex.g[26];
			UserInfoUrl = raldaDex.g[27];
			DeveloperToken = raldaDex.g[3528];
			Tokens = raldaDex.Ae0q9jGV(StoreName);
		}
		/// <summary>
		/// Returns every account key that ends in none of the suffixes, sorted; the default account
		/// keeps its leading '*' in this list. An empty store gives an empty list.
		/// </summary>
		internal static List<string> GetAccounts() {
			if (StoreName == null) {
				Initialize();
			}
			List<string> list = new List<string>();
			foreach (string current in Tokens.Keys) {
				bool flag = false;
				foreach (string suffix in KeySuffixes) {
					if (current.EndsWith(suffix)) {
						flag = true;
						break;
					}
				}
				if (!flag) {
					list.Add(current);
				}
			}
			list.Sort();
			return list;
		}
		/// <summary>
		/// True only when the account's plain or starred entry exists and is non-empty; a leading
		/// '*' on the argument is ignored.
		/// </summary>
		internal static bool HasToken(string account) {
			if (StoreName == null) {
				Initialize();
			}
			if (string.IsNullOrEmpty(account)) {
				return false;
			}
			string text = account;
			if (text.StartsWith('*')) {
				text = text.Substring(1);
			}
			string token = null;
			if (Tokens.ContainsKey(text)) {
				token = Tokens[text];
			} else {
				if (Tokens.ContainsKey("*" + text)) {
					token = Tokens["*" + text];
				}
			}
			if (string.IsNullOrEmpty(token)) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Looks up the stored token without network access and returns null in two cases. The
		/// first is when the first-suffix value is missing but the second-suffix value exists. The
		/// second is when raldaDex.Ae4jxgj reports true for the first-suffix value. The result is
		/// the stored form, not decoded.
		/// </summary>
		internal static string GetValidToken(string account) {
			if (StoreName == null) {
				Initialize();
			}
			if (string.IsNullOrEmpty(account)) {
				return null;
			}
			string text = account;
			if (text.StartsWith('*')) {
				text = text.Substring(1);
			}
			string text2 = null;
			if (Tokens.ContainsKey(text)) {
				text2 = Tokens[text];
			} else {
				if (Tokens.ContainsKey("*" + text)) {
					text2 = Tokens["*" + text];
				}
			}
			string text3 = null;
			if (Tokens.ContainsKey(text + raldaDex.g[20])) {
				text3 = raldaDex.AeX7v1b1b(Tokens[text + raldaDex.g[20]]);
			}
			string text4 = null;
			if (Tokens.ContainsKey(text + raldaDex.g[21])) {
				text4 = raldaDex.AeX7v1b1b(Tokens[text + raldaDex.g[21]]);
			}
			if (string.IsNullOrEmpty(text3)) {
				if (!string.IsNullOrEmpty(text4)) {
					text2 = null;
				}
			} else {
				if (raldaDex.Ae4jxgj(text3)) {
					text2 = null;
				}
			}
			return text2;
		}
		/// <summary>
		/// Applies the same checks as GetValidToken, plus forceRefresh. It then posts the decoded
		/// second-suffix value to TokenUrl to get a new token. The result is null on cancellation,
		/// on an empty account, or when there is nothing to post.
		/// </summary>
		internal static async Task<string> GetAccessTokenAsync(string account, bool forceRefresh, System.Threading.CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			if (StoreName == null) {
				Initialize();
			}
			if (string.IsNullOrEmpty(account)) {
				return null;
			}
			string acc = account;
			if (acc.StartsWith('*')) {
				acc = acc.Substring(1);
			}
			string accessToken = null;
			if (Tokens.ContainsKey(acc)) {
				accessToken = Tokens[acc];
			} else {
				if (Tokens.ContainsKey("*" + acc)) {
					accessToken = Tokens["*" + acc];
				}
			}
			string text = null;
			if (Tokens.ContainsKey(acc + raldaDex.g[20])) {
				text = raldaDex.AeX7v1b1b(Tokens[acc + raldaDex.g[20]]);
			}
			string text2 = null;
			if (Tokens.ContainsKey(acc + raldaDex.g[21])) {
				text2 = raldaDex.AeX7v1b1b(Tokens[acc + raldaDex.g[21]]);
			}
			if (string.IsNullOrEmpty(text)) {
				if (!string.IsNullOrEmpty(text2)) {
					accessToken = null;
				}
			} else {
				if (raldaDex.Ae4jxgj(text)) {
					accessToken = null;
				}
			}
			// Forcing always discards the cached value, so a post is attempted whenever a
			// second-suffix value exists.
			if (forceRefresh) {
				accessToken = null;
			}
			if (string.IsNullOrEmpty(accessToken)) {
				string text3 = null;
				if (Tokens.ContainsKey(acc + raldaDex.g[21])) {
					text3 = Tokens[acc + raldaDex.g[21]];
				}
				if (!string.IsNullOrEmpty(text3)) {
					// The g[29] key is used both as a value of the g[28] field and as its own
					// field name, carrying the decoded stored value.
					Dictionary<string, string> dictionary = new Dictionary<string, string>();
					dictionary.Add(raldaDex.g[28], raldaDex.g[29]);
					dictionary.Add(raldaDex.g[29], raldaDex.AeX7v1b1b(text3));
					dictionary.Add(raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId));
					if (!string.IsNullOrEmpty(ClientSecret)) {
						dictionary.Add(raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret));
					}
					Dictionary<string, string> tokens = await PostFormAsync(TokenUrl, dictionary, cts).ConfigureAwait(continueOnCapturedContext: false);
					if (tokens.ContainsKey(raldaDex.g[1])) {
						accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
						// A new token is stored only over an existing plain or starred entry; no
						// account entry is created here.
						if (Tokens.ContainsKey(acc)) {
							Tokens[acc] = accessToken;
						} else {
							if (Tokens.ContainsKey("*" + acc)) {
								Tokens["*" + acc] = accessToken;
							}
						}
					}
					// g[32] is the time string PostFormAsync computes from the lifetime field; it
					// becomes the first-suffix value checked by Ae4jxgj.
					if (tokens.ContainsKey(raldaDex.g[32])) {
						if (Tokens.ContainsKey(acc + raldaDex.g[20])) {
							Tokens[acc + raldaDex.g[20]] = raldaDex.EncryptString(tokens[raldaDex.g[32]]);
						} else {
							Tokens.Add(acc + raldaDex.g[20], raldaDex.EncryptString(tokens[raldaDex.g[32]]));
						}
					}
					if (tokens.ContainsKey(raldaDex.g[29])) {
						Tokens[acc + raldaDex.g[21]] = raldaDex.EncryptString(tokens[raldaDex.g[29]]);
					}
					// Persists even when the response had no usable fields, so the store is
					// rewritten after every attempted post.
					raldaDex.AeqqVB(StoreName, Tokens);
				}
			}
			// Still null if the post failed, because the response then has no g[1] field.
			return accessToken;
		}
		/// <summary>
		/// Returns the raw stored value for an exact key, trying the plain key before the starred
		/// one; no decoding is applied.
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
		/// Overwrites the plain key, then the starred key, and otherwise adds a plain key, so a
		/// default account's star is kept. It always persists and returns true.
		/// </summary>
		internal static bool SetValue(string key, string value) {
			if (StoreName == null) {
				Initialize();
			}
			if (Tokens.ContainsKey(key)) {
				Tokens[key] = value;
			} else {
				if (Tokens.ContainsKey("*" + key)) {
					Tokens["*" + key] = value;
				} else {
					Tokens.Add(key, value);
				}
			}
			raldaDex.AeqqVB(StoreName, Tokens);
			return true;
		}
		/// <summary>
		/// Stores the g[1], g[32], g[29] and g[33] fields of a token response under the account key
		/// and the first, second and fourth suffixes. Each value is passed through EncryptString.
		/// It returns the stored g[1] value, or null if the response lacked one.
		/// </summary>
		internal static string SaveTokens(string account, Dictionary<string, string> tokens) {
			if (StoreName == null) {
				Initialize();
			}
			string text = account;
			if (text.StartsWith('*')) {
				text = text.Substring(1);
			}
			string text2 = null;
			if (tokens.ContainsKey(raldaDex.g[1])) {
				text2 = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
				if (Tokens.ContainsKey(text)) {
					Tokens[text] = text2;
				} else {
					if (Tokens.ContainsKey("*" + text)) {
						Tokens["*" + text] = text2;
					} else {
						Tokens.Add(account, text2);
					}
				}
			}
			if (tokens.ContainsKey(raldaDex.g[32])) {
				if (Tokens.ContainsKey(text + raldaDex.g[20])) {
					Tokens[text + raldaDex.g[20]] = raldaDex.EncryptString(tokens[raldaDex.g[32]]);
				} else {
					Tokens.Add(text + raldaDex.g[20], raldaDex.EncryptString(tokens[raldaDex.g[32]]));
				}
			}
			if (tokens.ContainsKey(raldaDex.g[29])) {
				if (Tokens.ContainsKey(text + raldaDex.g[21])) {
					Tokens[text + raldaDex.g[21]] = raldaDex.EncryptString(tokens[raldaDex.g[29]]);
				} else {
					Tokens.Add(text + raldaDex.g[21], raldaDex.EncryptString(tokens[raldaDex.g[29]]));
				}
			}
			if (tokens.ContainsKey(raldaDex.g[33])) {
				if (Tokens.ContainsKey(text + raldaDex.g[22])) {
					Tokens[text + raldaDex.g[22]] = raldaDex.EncryptString(tokens[raldaDex.g[33]]);
				} else {
					Tokens.Add(text + raldaDex.g[22], raldaDex.EncryptString(tokens[raldaDex.g[33]]));
				}
			}
			// A starred account is made the default, and SetDefaultAccount persists the store
			// itself.
			if (account.StartsWith('*')) {
				SetDefaultAccount(account);
			} else {
				raldaDex.AeqqVB(StoreName, Tokens);
			}
			return text2;
		}
		/// <summary>
		/// Rebuilds Tokens without the plain key, the starred key and each suffix key of the
		/// account, and also drops whitespace-only keys. The result is true only if the plain or
		/// starred key existed. The store is persisted even when nothing matched.
		/// </summary>
		internal static bool RemoveAccount(string account) {
			if (StoreName == null) {
				Initialize();
			}
			string text = account;
			if (text.StartsWith('*')) {
				text = text.Substring(1);
			}
			bool result = false;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (string current in Tokens.Keys) {
				if (!string.IsNullOrWhiteSpace(current)) {
					if (current == "*" + text) {
						result = true;
					} else {
						if (current == text) {
							result = true;
						} else {
							bool flag = false;
							foreach (string suffix in KeySuffixes) {
								if (current == text + suffix) {
									flag = true;
									break;
								}
							}
							if (!flag && !dictionary.ContainsKey(current)) {
								dictionary.Add(current, Tokens[current]);
							}
						}
					}
				}
			}
			Tokens = dictionary;
			raldaDex.AeqqVB(StoreName, Tokens);
			return result;
		}
		/// <summary>
		/// Returns the first starred key without its '*'. If there is none, the first name from
		/// GetAccounts is promoted and persisted. It returns null when there are no accounts.
		/// </summary>
		internal static string GetDefaultAccount() {
			if (StoreName == null) {
				Initialize();
			}
			foreach (string current in Tokens.Keys) {
				if (current.StartsWith('*')) {
					return current.Substring(1);
				}
			}
			List<string> list = GetAccounts();
			if (list.Count > 0) {
				SetDefaultAccount(list[0]);
				return list[0];
			}
			return null;
		}
		/// <summary>
		/// Rebuilds Tokens so that only the target account is starred. For example, keys {"*a","b"}
		/// with "b" become {"a","*b"}. If the account is absent, the result is false, but other
		/// stars are still removed and saved. On a key collision, the first key enumerated wins.
		/// </summary>
		internal static bool SetDefaultAccount(string account) {
			if (StoreName == null) {
				Initialize();
			}
			string text = account;
			if (text.StartsWith('*')) {
				text = text.Substring(1);
			}
			bool result = false;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (string current in Tokens.Keys) {
				if (!string.IsNullOrWhiteSpace(current)) {
					if (current == "*" + text) {
						result = true;
						if (!dictionary.ContainsKey("*" + text)) {
							dictionary.Add(current, Tokens[current]);
						}
					} else {
						if (current == text) {
							result = true;
							if (!dictionary.ContainsKey("*" + text)) {
								dictionary.Add("*" + text, Tokens[current]);
							}
						} else {
							if (current.StartsWith('*')) {
								if (!dictionary.ContainsKey(current.Substring(1))) {
									dictionary.Add(current.Substring(1), Tokens[current]);
								}
							} else {
								if (!dictionary.ContainsKey(current)) {
									dictionary.Add(current, Tokens[current]);
								}
							}
						}
					}
				}
			}
			Tokens = dictionary;
			raldaDex.AeqqVB(StoreName, Tokens);
			return result;
		}
		/// <summary>
		/// Returns the values AuthorizeAsync needs: the redirect value under g[39], the state under
		/// g[43], the code verifier under g[45], and the full authorization URL under g[46]. If
		/// raldaDex.AeJ7qgB yields nothing, the result is an empty dictionary with none of them.
		/// </summary>
		internal static Dictionary<string, string> BuildAuthorizationRequest() {
			// Unlike the other methods, this one checks ClientId rather than StoreName to decide
			// on initialization.
			if (string.IsNullOrEmpty(ClientId)) {
				Initialize();
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>() { { raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId) }, { raldaDex.g[34], Scopes }, { raldaDex.g[35], raldaDex.g[36] }, { raldaDex.g[37], raldaDex.g[38] } };
			Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
			string text = raldaDex.Ae6j0zv4g(32u);
			string codeVerifier = raldaDex.Ae6j0zv4g(32u);
			// The challenge put in the URL is derived from the verifier; the verifier itself only
			// goes to ExchangeCodeAsync.
			string text2 = raldaDex.Ae0qq7zv(raldaDex.Aev1w6xx(codeVerifier));
			string text3 = raldaDex.AeJ7qgB();
			if (string.IsNullOrEmpty(text3)) {
				return dictionary2;
			}
			dictionary2.Add(raldaDex.g[39], text3);
			StringBuilder stringBuilder = new StringBuilder(AuthorizeUrl);
			stringBuilder.Append(raldaDex.g[40]);
			// The redirect is the first query parameter after AuthorizeUrl; each other field
			// follows with '&' and is encoded using UrlEncodeOption.
			stringBuilder.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(text3, UrlEncodeOption));
			foreach (string current in dictionary.Keys) {
				stringBuilder.Append('&').Append(current);
				stringBuilder.Append('=').Append(raldaDex.UrlEncode(dictionary[current], UrlEncodeOption));
			}
			if (UseState) {
				stringBuilder.Append(raldaDex.g[42]).Append(raldaDex.UrlEncode(text, UrlEncodeOption));
				dictionary2.Add(raldaDex.g[43], text);
			}
			if (UseCodeChallenge) {
				stringBuilder.Append(raldaDex.g[44]).Append(raldaDex.UrlEncode(text2, UrlEncodeOption));
				dictionary2.Add(raldaDex.g[45], codeVerifier);
			}
			dictionary2.Add(raldaDex.g[46], stringBuilder.ToString());
			return dictionary2;
		}
		/// <summary>
		/// Waits on raldaDex.Aeb6yY for the sign-in response, then exchanges the code for tokens.
		/// It checks the granted scopes and returns either the token fields or an error under
		/// g[47]. StopSignInListener is called on each path through the try block.
		/// </summary>
		internal static async Task<Dictionary<string, string>> AuthorizeAsync(Dictionary<string, string> request, System.Threading.CancellationTokenSource cts) {
			Dictionary<string, string> result = new Dictionary<string, string>();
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
			var clientFields = new Dictionary<string, string>() { { raldaDex.g[30], raldaDex.AeX7v1b1b(ClientId) }, { raldaDex.g[31], raldaDex.AeX7v1b1b(ClientSecret) } };
			string err = null;
			try {
				// A null response, an error field, a state mismatch and cancellation each end with
				// a different g[47] value. Error texts built here start with '!'.
				var response = await raldaDex.Aeb6yY(cts).ConfigureAwait(continueOnCapturedContext: false);
				if (cts.IsCancellationRequested) {
					raldaDex.StopSignInListener();
					result.Add(raldaDex.g[47], raldaDex.g[48]);
					return result;
				}
				if (response == null) {
					raldaDex.StopSignInListener();
					result.Add(raldaDex.g[47], "!Error " + raldaDex.g[49]);
					return result;
				}
				string text = response[raldaDex.g[47]];
				if (!string.IsNullOrEmpty(text)) {
					string text2 = response[raldaDex.g[50]];
					raldaDex.StopSignInListener();
					result.Add(raldaDex.g[47], "!" + text + " " + text2);
					return result;
				}
				string text3 = response[raldaDex.g[51]];
				// When a state was requested, a response with a different state discards the code,
				// so no exchange is made.
				if (!string.IsNullOrEmpty(state) && response[raldaDex.g[43]] != state) {
					text3 = null;
				}
				if (string.IsNullOrEmpty(text3)) {
					err = raldaDex.g[52];
				} else {
					result = await ExchangeCodeAsync(text3, redirectUri, codeVerifier, TokenUrl, clientFields, UrlEncodeOption, cts).ConfigureAwait(continueOnCapturedContext: false);
					if (cts.IsCancellationRequested) {
						err = raldaDex.g[48];
					}
				}
				raldaDex.StopSignInListener();
			} catch (Exception ex) {
				raldaDex.StopSignInListener();
				result.Add(raldaDex.g[47], raldaDex.g[1398] + (ex == null ? null : ex.Message));
			}
			// Cancellation overrides every earlier outcome, including a successful exchange, with
			// the single g[55] error.
			if (cts.IsCancellationRequested) {
				result.Clear();
				result.Add(raldaDex.g[47], raldaDex.g[55]);
				return result;
			}
			if (!string.IsNullOrEmpty(err) && !result.ContainsKey(raldaDex.g[47])) {
				result.Add(raldaDex.g[47], err);
			}
			if (result.ContainsKey(raldaDex.g[47])) {
				return result;
			}
			if (!result.ContainsKey(raldaDex.g[1])) {
				err = raldaDex.g[56];
				result.Add(raldaDex.g[47], err);
				return result;
			}
			string text4 = result[raldaDex.g[1]];
			Dictionary<string, string> tokenInfo = new Dictionary<string, string>();
			try {
				// The token-info URL is g[57] with the raw token appended; a failed or
				// '!'-prefixed reply leaves tokenInfo empty and skips the scope check.
				string text5 = raldaDex.g[57] + text4;
				string accessToken = raldaDex.EncryptString(result[raldaDex.g[1]]);
				string json = await raldaDex.SendRequestAsync("GET", text5, accessToken, null, null, null, false, 100, cts);
				if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!')) {
					Dictionary<string, object> dictionary = raldaDex.JsonFields(json);
					foreach (string current in dictionary.Keys) {
						tokenInfo.Add(current, dictionary[current].ToString());
					}
				}
			} catch {
			}
			// Checks the granted scopes against the requested ones. A missing scope is reported
			// under the error key of the returned dictionary.
			if (tokenInfo.ContainsKey(raldaDex.g[34])) {
				string text6 = tokenInfo[raldaDex.g[34]];
				if (string.IsNullOrEmpty(text6)) {
					err = raldaDex.g[58];
				} else {
					string[] array = Scopes.Split(' ');
					for (int i = 0; i < array.Length; i++) {
						string text7 = array[i];
						// Only the first missing scope is reported; the message is built from the
						// text after the last g[59] in that scope.
						if (text7.Contains(raldaDex.g[59]) && !text6.Contains(text7)) {
							string text8 = text7.Substring(text7.LastIndexOf(raldaDex.g[59]) + 1);
							err = raldaDex.g[60] + text8 + raldaDex.g[61];
							break;
						}
					}
				}
			}
			if (!string.IsNullOrEmpty(err)) {
				result.Add(raldaDex.g[47], err);
			}
			return result;
		}
		/// <summary>
		/// Fetches UserInfoUrl with the g[1] token and adds each non-null field to the caller's
		/// tokens dictionary. It returns the g[33] field, the same field SaveTokens stores under
		/// the fourth suffix. If tokens has no g[1] entry, it returns null without a request.
		/// </summary>
		internal static async Task<string> GetUserInfoAsync(Dictionary<string, string> tokens, System.Threading.CancellationTokenSource cts) {
			if (cts.IsCancellationRequested) {
				return null;
			}
			string email = null;
			if (tokens.ContainsKey(raldaDex.g[1])) {
				Dictionary<string, string> userInfo = new Dictionary<string, string>();
				string accessToken = raldaDex.EncryptString(tokens[raldaDex.g[1]]);
				try {
					string json = await raldaDex.SendRequestAsync("GET", UserInfoUrl, accessToken, null, null, null, false, 100, cts).ConfigureAwait(continueOnCapturedContext: false);
					if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!')) {
						Dictionary<string, object> dictionary = raldaDex.JsonFields(json);
						foreach (string current in dictionary.Keys) {
							if (dictionary[current] != null) {
								userInfo.Add(current, dictionary[current].ToString());
							}
						}
					}
				} catch {
				}
				foreach (string current2 in userInfo.Keys) {
					tokens.Add(current2, userInfo[current2]);
					if (current2 == raldaDex.g[33]) {
						email = userInfo[current2];
					}
				}
			}
			return email;
		}
		/// <summary>
		/// Joins the fields as key=value pairs separated by '&amp;', with values sent as given and
		/// not URL-encoded here. It posts them and flattens the JSON reply. An empty reply maps to
		/// error g[62], a '!'-prefixed reply is stored whole as the error, and exceptions leave
		/// whatever was collected.
		/// </summary>
		internal static async Task<Dictionary<string, string>> PostFormAsync(string url, Dictionary<string, string> fields, System.Threading.CancellationTokenSource cts) {
			Dictionary<string, string> result = new Dictionary<string, string>();
			if (cts.IsCancellationRequested) {
				return result;
			}
			try {
				StringBuilder stringBuilder = new StringBuilder();
				foreach (string current in fields.Keys) {
					if (stringBuilder.Length > 0) {
						stringBuilder.Append('&');
					}
					stringBuilder.Append(current + "=" + fields[current]);
				}
				string json = await raldaDex.SendRequestAsync("POST", url, null, null, "application/x-www-form-urlencoded", stringBuilder.ToString(), false, 100, cts).ConfigureAwait(continueOnCapturedContext: false);
				if (cts.IsCancellationRequested) {
					return result;
				}
				if (string.IsNullOrEmpty(json)) {
					result.Add(raldaDex.g[47], raldaDex.g[62]);
				} else {
					if (json.StartsWith('!')) {
						result.Add(raldaDex.g[47], json);
					} else {
						Dictionary<string, object> dictionary = raldaDex.JsonFields(json);
						foreach (string current2 in dictionary.Keys) {
							if (current2 == raldaDex.g[63]) {
								int num = 0;
								if (int.TryParse(dictionary[current2].ToString(), out num)) {
									// Lifetimes over 300 seconds are shortened by 300: 3600 gives
									// a time 3300 seconds from now, while 200 stays 200. The
									// result is a local time formatted with g[64] under g[32].
									if (num > 300) {
										num -= 300;
									}
									DateTime dateTime = DateTime.Now.AddSeconds(num);
									string value = dateTime.ToString(raldaDex.g[64]);
									result.Add(raldaDex.g[32], value);
								}
							} else {
								result.Add(current2, dictionary[current2].ToString());
							}
						}
					}
				}
			} catch {
			}
			return result;
		}
		/// <summary>
		/// Unlike PostFormAsync, this records no error key: failure, cancellation or a '!'-prefixed
		/// reply returns an empty dictionary.
		/// </summary>
		internal static async Task<Dictionary<string, string>> GetJsonAsync(string url, string accessToken, System.Threading.CancellationTokenSource cts) {
			Dictionary<string, string> result = new Dictionary<string, string>();
			try {
				string json = await raldaDex.SendRequestAsync("GET", url, accessToken, null, null, null, false, 100, cts).ConfigureAwait(continueOnCapturedContext: false);
				if (!cts.IsCancellationRequested && !string.IsNullOrEmpty(json) && !json.StartsWith('!')) {
					Dictionary<string, object> dictionary = raldaDex.JsonFields(json);
					foreach (string current in dictionary.Keys) {
						result.Add(current, dictionary[current].ToString());
					}
				}
			} catch {
			}
			return result;
		}
		/// <summary>
		/// Builds the code-exchange body: g[65] plus the code, then g[66], then each field
		/// URL-encoded per urlEncodeOption. Next comes the redirect under the same g[41] prefix as
		/// the authorization URL, and last the verifier appended unencoded. Expiry handling matches
		/// PostFormAsync, and every failure is reported under g[47].
		/// </summary>
		internal static async Task<Dictionary<string, string>> ExchangeCodeAsync(string code, string redirectUri, string codeVerifier, string tokenUrl, Dictionary<string, string> fields, bool urlEncodeOption, System.Threading.CancellationTokenSource cts) {
			Dictionary<string, string> result = new Dictionary<string, string>();
			string text = null;
			try {
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(raldaDex.g[65]).Append(code);
				stringBuilder.Append(raldaDex.g[66]);
				foreach (string current in fields.Keys) {
					stringBuilder.Append('&');
					stringBuilder.Append(current).Append('=');
					stringBuilder.Append(raldaDex.UrlEncode(fields[current], urlEncodeOption));
				}
				if (!string.IsNullOrEmpty(redirectUri)) {
					stringBuilder.Append(raldaDex.g[41]).Append(raldaDex.UrlEncode(redirectUri, urlEncodeOption));
				}
				if (!string.IsNullOrEmpty(codeVerifier)) {
					stringBuilder.Append(raldaDex.g[67]).Append(codeVerifier);
				}
				string json = await raldaDex.SendRequestAsync("POST", tokenUrl, null, null, "application/x-www-form-urlencoded", stringBuilder.ToString(), false, 100, cts).ConfigureAwait(continueOnCapturedContext: false);
				if (cts.IsCancellationRequested) {
					text = raldaDex.g[48];
				} else {
					if (string.IsNullOrEmpty(json)) {
						text = raldaDex.g[68];
					} else {
						if (json.StartsWith('!')) {
							text = json;
						} else {
							Dictionary<string, object> dictionary = raldaDex.JsonFields(json);
							foreach (string current2 in dictionary.Keys) {
								if (current2 == raldaDex.g[63]) {
									int num = 0;
									if (int.TryParse(dictionary[current2].ToString(), out num)) {
										if (num > 300) {
											num -= 300;
										}
										DateTime dateTime = DateTime.Now.AddSeconds(num);
										string value = dateTime.ToString(raldaDex.g[64]);
										result.Add(raldaDex.g[32], value);
									}
								} else {
									result.Add(current2, dictionary[current2].ToString());
								}
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(text) && !result.ContainsKey(raldaDex.g[47])) {
					result.Add(raldaDex.g[47], text);
				}
			} catch (Exception ex) {
				result.Add(raldaDex.g[47], raldaDex.g[1398] + (ex == null ? null : ex.Message));
			}
			return result;
		}
		/// <summary>
		/// Replaced wholesale by Initialize, RemoveAccount and SetDefaultAccount, so hold no
		/// reference to the old dictionary across those calls.
		/// </summary>
		private static Dictionary<string, string> Tokens = new Dictionary<string, string>();
		/// <summary>
		/// Null until Initialize runs; most methods test it to trigger loading.
		/// </summary>
		private static string StoreName {
			get;
			set;
		} = null;
		/// <summary>
		/// Both switches decide whether BuildAuthorizationRequest adds the state and challenge
		/// parameters and returns their values.
		/// </summary>
		private static bool UseState = true;
		private static bool UseCodeChallenge = true;
		internal static bool UrlEncodeOption = false;
	}
}
