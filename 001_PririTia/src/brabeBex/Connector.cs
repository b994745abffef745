/*
 * Connects a workbook pane to a reporting web API. OpenEditor and RunFunction dispatch by name;
 * the customer and report functions resolve a profile, get a token and post queries through
 * RunReportQueryAsync. Every HTTP request goes through AeJQg2k, and callers treat an empty or
 * '!'-prefixed result as failure. Static state ties the calls together: CustomersByProfile caches
 * account trees per profile, and the four field maps are built by ParseFieldMetadata, saved by
 * AeqwYq and reloaded by Ae6q2vq7z. LookupLabels holds id-to-label pairs read from a cache file or
 * filled by the lookup methods. The lookup rebuild in AegjY calls those methods through Current,
 * so the WorkbookPane constructor must have run first.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex {

  internal partial class Connector {

    /// <summary>
    /// Set only by the WorkbookPane constructor, so it refers to the most recently built instance.
    /// AegjY's lookup-cache rebuild calls the nine lookup methods through it rather than through
    /// this.
    /// </summary>
    internal static Connector Current;

    /// <summary>Per profile cache of the customer accounts found for it</summary>
    internal static Dictionary<string, Dictionary<string, AdsCustomer>> CustomersByProfile = new Dictionary<string, Dictionary<string, AdsCustomer>>();

    /// <summary>
    /// Keyed by field name and shared by all instances. ParseFieldMetadata clears and refills it
    /// from the API, and Ae6q2vq7z replaces the whole instance with one read from
    /// resourceCacheFile.
    /// </summary>
    internal static SortedDictionary<string, AdsField> ResourceFields = new SortedDictionary<string, AdsField>();
    /// <summary>
    /// Attribute entries, keyed by name. ParseFieldMetadata also scans these to fill each
    /// resource's AekQkB list, and AegjY reads their AekVX5b when no metric entry matches.
    /// </summary>
    internal static SortedDictionary<string, AdsField> AttributeFields = new SortedDictionary<string, AdsField>();
    /// <summary>
    /// Segment entries. Their AeJ9w1yJ lists decide which fields go into each resource's Ae2j0z5jV
    /// compatibility lists.
    /// </summary>
    internal static SortedDictionary<string, AdsField> SegmentFields = new SortedDictionary<string, AdsField>();
    /// <summary>
    /// Metric entries. AegjY checks this map first when choosing a column's data type.
    /// </summary>
    internal static SortedDictionary<string, AdsField> MetricFields = new SortedDictionary<string, AdsField>();

    /// <summary>
    /// Maps an id (or a prefixed id) to a display label. AegjY loads it from the cache files only
    /// while it is empty, and the lookup methods add to it. Because an existing key is never
    /// overwritten, the first label seen for an id wins.
    /// </summary>
    internal static Dictionary<string, string> LookupLabels = new Dictionary<string, string>();

    /// <summary>
    /// Shared by every decode in this instance. The customer-client, enum and lookup readers treat
    /// row 0 of its result as the header names.
    /// </summary>
    private JsonTableDecoder jsonDecoder = new JsonTableDecoder();

    /// <summary>
    /// A mask column whose snake-case name contains any of these substrings gets kind 99 in AegjY
    /// and is copied through AeQX8z2q instead of being typed as text, number or date.
    /// </summary>
    private string[] rawValueMarkers = new string[] { raldaDex.g[3536], raldaDex.g[3537], raldaDex.g[3538], raldaDex.g[3539], raldaDex.g[3540], raldaDex.g[3537], raldaDex.g[3541], raldaDex.g[3542], raldaDex.g[3543] };

    /// <summary>
    /// A relative name combined with raldaDex.UserRoot. AeqwYq writes the field metadata here and
    /// Ae6q2vq7z reads it back.
    /// </summary>
    private string resourceCacheFile = raldaDex.g[3623];
    /// <summary>
    /// A relative name under UserRoot holding key,"label" lines. Its version line must equal
    /// ApiBaseUrl, or AegjY rebuilds the file.
    /// </summary>
    private string lookupCacheFile = raldaDex.g[3596];
    /// <summary>
    /// Prefix of every request URL. It doubles as the version stamp of the lookup cache, so
    /// changing it forces a rebuild of that cache on the next lookup.
    /// </summary>
    internal string ApiBaseUrl = raldaDex.g[3624];

    /// <summary>
    /// Leaves Current and Pane untouched, so code relying on them still sees whatever a previous
    /// WorkbookPane constructor set.
    /// </summary>
    public Connector() {
    }

    /// <summary>
    /// Registers itself as Current and sets the static Pane, then syncs three per-folder files from
    /// the raldaDex.AejzBq root into the user root.
    /// </summary>
    public Connector(WorkbookPane pane) {
      Current = this;

      Pane = pane;

      // Each folder name is combined with sourceSuffix for the source path and targetSuffix for
      // the target path.
      string[] folders = new string[] { raldaDex.g[3613], raldaDex.g[3614], raldaDex.g[3615] };
      string sourceSuffix = raldaDex.g[2073];
      string targetSuffix = raldaDex.g[2074];
      foreach (var dir in folders) {
        string source = raldaDex.CombinePath(raldaDex.AejzBq, dir + sourceSuffix);
        // When the source check fails, the branch at the end passes the folder name to
        // Ae5vj1jK.AeJ3y3jJ and nothing is copied.
        if (raldaDex.Aek9jKg(source)) {
          string target = raldaDex.CombinePath(raldaDex.UserRoot, dir + targetSuffix);
          // upToDate starts as the Aek9jKg result for the target and is cleared when the source's
          // Ae7j9zzb time is later, so an equal or newer target is left alone.
          bool upToDate = raldaDex.Aek9jKg(target);
          if (upToDate) {
            DateTime sourceTime = raldaDex.Ae7j9zzb(source);
            DateTime targetTime = raldaDex.Ae7j9zzb(target);
            if (sourceTime > targetTime) {
              upToDate = false;
            }
          }
          // Only a missing or older target reaches Ae0kgWk. AeJZ0zW then stamps the target with
          // DateTime.Now, making the next start compare the source against the moment of this
          // copy.
          if (!upToDate) {
            raldaDex.Ae0kgWk(source, target);
            raldaDex.AeJZ0zW(target, DateTime.Now);
          }
        } else {
          raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2669] + dir);
        }
      }
    }

    /// <summary>
    /// OpenEditor sets it to false and RunFunction sets it to true, so it records which of the two
    /// entry points ran last.
    /// </summary>
    private bool EngineRunning { get; set; }

    public string AexJjx() {
      return Aej3gq3q;
    }
    public string AeQ4yGk() {
      return ServiceName;
    }

    /// <summary>
    /// Aeq0gzv builds a new collection on every read, so a caller may change the returned object
    /// without touching later results.
    /// </summary>
    public NameValueCollection AeJqVJ() {
      return Aeq0gzv;
    }

    /// <summary>
    /// Opens one of three editor pages and returns the step lines the page gives back. A cancelled
    /// token, or a name matching none of the three, returns the input list unchanged.
    /// </summary>
    public async Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return stepLines; }
      // Waits on raldaDex.Ae6k6q7zK until raldaDex.Ae8xbQZ holds, so no page opens before that
      // shared state is ready.
      if (!raldaDex.Ae8xbQZ) {
        await raldaDex.Ae6k6q7zK;
      }
      // Stored in the static StepLines before the page opens, so other code reading StepLines sees
      // the lines being edited.
      StepLines = stepLines;
      EngineRunning = false;
      // Each name maps to its own page, and all three open with the same 700 and 800 size
      // arguments.
      if (AeVY0kJ == raldaDex.g[2076]) {
        return await Pane.OpenPageAsync(raldaDex.g[3616], stepLines, 700d, 800d, cts);
      } else if (AeVY0kJ == raldaDex.g[2078]) {
        return await Pane.OpenPageAsync(raldaDex.g[3617], stepLines, 700d, 800d, cts);
      } else if (AeVY0kJ == raldaDex.g[3618]) {
        return await Pane.OpenPageAsync(raldaDex.g[3619], stepLines, 700d, 800d, cts);
      }

      return stepLines;
    }

    /// <summary>
    /// Routes a function name to AeQ0q5g5k, AeqZk1j or AegjY and passes their result through. A
    /// cancelled token or an unknown name yields null.
    /// </summary>
    public async Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      EngineRunning = true;
      object result = null;
      if (AeVY0kJ == raldaDex.g[2693]) {
        result = await AeQ0q5g5k(AeV9jgZ, cts);
      } else if (AeVY0kJ == raldaDex.g[2082]) {
        result = await AeqZk1j(AeV9jgZ, cts);
      } else if (AeVY0kJ == raldaDex.g[3620]) {
        result = await AegjY(AeV9jgZ, cts);
      }
      return result;
    }

    /// <summary>
    /// The class's namespace text with every occurrence of raldaDex.g[367] removed.
    /// </summary>
    public static string Aej3gq3q { get { return typeof(Connector).Namespace.Replace(raldaDex.g[367], string.Empty); } }

    /// <summary>
    /// Three name/value pairs. The first value is its own key prefixed with the character ᴁ, and
    /// the second pair uses the same text as both key and value.
    /// </summary>
    public static NameValueCollection Aeq0gzv {
      get {
        return new NameValueCollection {
                { raldaDex.g[2084], $"{"ᴁ"}{raldaDex.g[2084]}" },
                { raldaDex.g[2085], raldaDex.g[2085] },
                { raldaDex.g[3621], raldaDex.g[3622] },
            };
      }
    }




    /// <summary>
    /// Resolves the profile and records it as the default account, then waits for the shared ready
    /// state. Its only output is the error table built from raldaDex.g[3529] and the profile name.
    /// </summary>
    public async Task<object> AeQ0q5g5k(string AeV9jgZ, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      string profile = Pane.GetSetting(raldaDex.g[580]);
      // An empty profile or one starting with '*' falls back to the default account, and that
      // resolved name is what SetDefaultAccount stores.
      if (string.IsNullOrEmpty(profile) || profile.StartsWith('*')) {
        profile = AdsAccounts.GetDefaultAccount();
      }
      AdsAccounts.SetDefaultAccount(profile);
      if (!raldaDex.Ae8xbQZ) {
        await raldaDex.Ae6k6q7zK;
      }
      return raldaDex.ErrorTable($"{raldaDex.g[3529]}{raldaDex.MessageSeparator}{profile}");
    }




    /// <summary>
    /// Returns one row per customer account reachable from the profile, with seven columns taken
    /// from AdsCustomer fields.
    /// </summary>
    public async Task<object> AeqZk1j(string AeV9jgZ, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      string profile = Pane.GetSetting(raldaDex.g[580]);

      // A profile containing raldaDex.g[190] is treated as a reference only when setting g[581] is
      // present. A null resolution becomes empty, which the next check turns into the default
      // account.
      if (Pane.HasSetting(raldaDex.g[581]) && profile.Contains(raldaDex.g[190])) {
        string resolved = await Pane.GetReferenceValueAsync(profile, cts);
        profile = resolved ?? string.Empty;
      }
      if (string.IsNullOrEmpty(profile) || profile.StartsWith('*')) {
        profile = AdsAccounts.GetDefaultAccount();
      }

      aeTable table = new aeTable();


      // GetCustomersAsync puts an error or placeholder entry into the dictionary on failure, so a
      // count of zero here happens only when no token was obtained. Error entries otherwise appear
      // as ordinary rows.
      Dictionary<string, AdsCustomer> customers = await GetCustomersAsync(profile, cts);
      int count = customers.Count;
      if (count == 0) {
        return raldaDex.ErrorTable($"{raldaDex.g[3530]}{raldaDex.MessageSeparator}{profile}");
      }

      // One array per output column, all sized to the account count, so each index holds one
      // account across all seven columns.
      var ids = new string[count];
      var loginIds = new string[count];
      var names = new string[count];
      var clientColumn = new string[count];
      var levelColumn = new string[count];
      var extraColumn = new string[count];
      var managerColumn = new string[count];

      int index = 0;
      // Rows follow the dictionary's enumeration order, which is the order AddClientCustomers
      // inserted the accounts in.
      foreach (string key in customers.Keys) {
        ids[index] = customers[key].id;
        loginIds[index] = customers[key].loginCustomerId;
        names[index] = customers[key].name;
        clientColumn[index] = customers[key].clientCustomer;
        levelColumn[index] = customers[key].level;
        extraColumn[index] = customers[key].Aeb6zzk;
        managerColumn[index] = customers[key].manager;
        index++;
        if (index > count) {
          break;
        }
      }
      // The column order set by these calls is the order of the returned table.
      table.addColumn(ids, raldaDex.g[1267]);
      table.addColumn(loginIds, raldaDex.g[3531]);
      table.addColumn(names, raldaDex.g[3532]);
      table.addColumn(clientColumn, raldaDex.g[3533]);
      table.addColumn(levelColumn, raldaDex.g[3534]);
      table.addColumn(extraColumn, raldaDex.g[3365]);
      table.addColumn(managerColumn, raldaDex.g[3535]);

      // table.objects() turns the column-built table into the object grid handed back through
      // RunFunction.
      return table.objects();
    }



    /// <summary>
    /// Builds a query from pane settings, pages through the results for one customer, translates id
    /// and enum columns to labels, then types each field-mask column from the field metadata before
    /// returning the table.
    /// </summary>
    public async Task<object> AegjY(string AeV9jgZ, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      // Picks which of two message prefixes the date-range and query errors below use.
      bool altMessages = Pane.HasSetting(raldaDex.g[3544]);
      var result = new aeTable();
      string profile = Pane.GetSetting(raldaDex.g[580]);
      if (Pane.HasSetting(raldaDex.g[581]) && profile.Contains(raldaDex.g[190])) {
        string resolved = await Pane.GetReferenceValueAsync(profile, cts);
        profile = resolved ?? string.Empty;
      }
      if (string.IsNullOrEmpty(profile) || profile.StartsWith('*')) {
        profile = AdsAccounts.GetDefaultAccount();
      }
      // The customer and login ids come straight from settings, and the block below may replace
      // them.
      string customerId = Pane.GetSetting(raldaDex.g[1399]);
      string loginCustomerId = Pane.GetSetting(raldaDex.g[3545]);

      //if a user enters a description, convert it to the actual id
      if (Pane.HasSetting(raldaDex.g[1401])) {
        // The customer setting may itself be a reference, so it is resolved before matching. The
        // first account whose id or name equals it wins; a name match also swaps in the real id.
        // With no match, both values stay as entered.
        if (customerId.Contains(raldaDex.g[190])) {
          string resolved = await Pane.GetReferenceValueAsync(customerId, cts);
          customerId = resolved ?? string.Empty;
        }
        Dictionary<string, AdsCustomer> customers = await GetCustomersAsync(profile, cts);
        foreach (string key in customers.Keys) {
          if (customerId == key) {
            loginCustomerId = customers[key].loginCustomerId;
            break;
          } else if (customerId == customers[key].name) {
            customerId = key;
            loginCustomerId = customers[key].loginCustomerId;
            break;
          }
        }
      }


      // Query layout: the opening text, the fields joined by g[219], then g[3548] and the
      // resource, an optional condition clause, an optional ordering clause and an optional limit.
      StringBuilder query = new StringBuilder(raldaDex.g[3546]);

      // A field list with no entries leaves nothing between the opening text and the resource
      // clause.
      List<string> fields = Pane.GetSettingList(raldaDex.g[2567]);
      bool separator = false;
      foreach (string s1 in fields) {
        if (separator) {
          query.Append(raldaDex.g[219]);
        } else { separator = true; }
        query.Append(s1);
      }

      string resource = Pane.GetSetting(raldaDex.g[3547]);
      query.Append(raldaDex.g[3548]);
      query.Append(resource);

      // The three single-value conditions are appended after any listed conditions, each with its
      // own prefix, and only when non-empty.
      List<string> conditions = Pane.GetSettingList(raldaDex.g[1411]);
      string condition1 = Pane.GetSetting(raldaDex.g[3549]);
      if (!string.IsNullOrEmpty(condition1)) {
        conditions.Add($"{raldaDex.g[3550]}{condition1}");
      }
      string condition2 = Pane.GetSetting(raldaDex.g[3551]);
      if (!string.IsNullOrEmpty(condition2)) {
        conditions.Add($"{raldaDex.g[3552]}{condition2}");
      }
      string condition3 = Pane.GetSetting(raldaDex.g[3553]);
      if (!string.IsNullOrEmpty(condition3)) {
        conditions.Add($"{raldaDex.g[3554]}{condition3}");
      }
      // An explicit date condition replaces the start/end range entirely, and the range is only
      // computed when that setting is empty.
      string dateCondition = Pane.GetSetting(raldaDex.g[1414]);
      if (!string.IsNullOrEmpty(dateCondition)) {
        dateCondition = $"{raldaDex.g[3555]}{dateCondition}";
      } else {
        // Both dates are fetched as text in the g[953] format, and AeJg2xY may adjust the pair by
        // reference before they are checked.
        string startDate = await Pane.Ae6j4x3wq(raldaDex.g[953], cts);
        string endDate = await Pane.Aejwz3v(raldaDex.g[953], cts);
        Pane.AeJg2xY(ref startDate, ref endDate, raldaDex.g[953]);
        // If either date is empty, no date condition is added and the query runs unfiltered by
        // date.
        if (!string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate)) {
          var current = DateTime.Today.ToString(raldaDex.g[953]);
          // string.CompareOrdinal compares the formatted text, so it acts as a date comparison
          // only when g[953] text sorts in date order. An end after today, or a start after the
          // end, returns an error table before any request is made.
          if (string.CompareOrdinal(endDate, current) > 0 || string.CompareOrdinal(startDate, endDate) > 0) {
            if (altMessages) {
              return raldaDex.ErrorTable($"{raldaDex.g[3556]}{startDate}{raldaDex.g[491]}{endDate}");
            } else {
              return raldaDex.ErrorTable($"{raldaDex.g[3557]}{startDate}{raldaDex.g[491]}{endDate}");
            }
          } else {
            dateCondition = $"{raldaDex.g[3558]}{startDate}{raldaDex.g[3559]}{endDate}{raldaDex.g[168]}";
          }
        }
      }

      // The clause opener is written once when there is at least one condition or a date
      // condition. Entries after the first are joined with g[3561].
      if (conditions.Count > 0 || !string.IsNullOrEmpty(dateCondition)) {
        query.Append(raldaDex.g[3560]);
      }
      separator = false;
      foreach (string s in conditions) {
        if (separator) {
          query.Append(raldaDex.g[3561]);
        } else { separator = true; }
        // raldaDex.MessageSeparator inside a condition is turned into a space, so settings that
        // store parts with that separator become plain query text.
        query.Append(s.Replace(raldaDex.MessageSeparator, char.ToString(' ')));
      }
      // The date condition goes last and needs a joiner only when other conditions came before it.
      if (!string.IsNullOrEmpty(dateCondition)) {
        if (conditions.Count > 0) {
          query.Append(raldaDex.g[3561]);
        }
        query.Append(dateCondition);
      }

      // Ordering terms are joined with g[1331], and the clause is left out entirely when the list
      // is empty.
      List<string> orderBy = Pane.GetSettingList(raldaDex.g[1412]);
      if (orderBy.Count > 0) {
        query.Append(raldaDex.g[3562]);
        separator = false;
        foreach (string s in orderBy) {
          if (separator) {
            query.Append(raldaDex.g[1331]);
          } else { separator = true; }
          query.Append(s.Replace(raldaDex.MessageSeparator, char.ToString(' ')));
        }
      }

      // An empty limit, or one equal to raldaDex.g[652], adds no limit clause.
      string limit = Pane.GetSetting(raldaDex.g[1413]);
      if (!string.IsNullOrEmpty(limit) && limit != raldaDex.g[652]) {
        query.Append(raldaDex.g[3563]).Append(limit);
      }

      // A missing token ends the call with an error table before any request is sent.
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (string.IsNullOrEmpty(token)) {
        return raldaDex.ErrorTable($"{raldaDex.g[3564]}{raldaDex.MessageSeparator}{profile}");
      }
      // The result starts as an empty table and each page's rows are appended to it. The loop
      // stops when a page returns no next-page token.
      aeTable data = new aeTable();
      string pageToken = null;
      int page = 0;
      string response;
      string fieldMask = null;
      while (true) {
        // Each page gets its own label, with the page number appended: page 0, page 1 and so on.
        response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), pageToken, $"{raldaDex.g[3565]}{page}", cts);
        // An empty response becomes an "!Error" text so that it falls into the same '!' check as a
        // failed request.
        if (string.IsNullOrEmpty(response)) {
          response = $"!Error {raldaDex.g[2098]}";
        }
        if (response.StartsWith('!')) {
          if (altMessages) {
            return raldaDex.ErrorTable($"{raldaDex.g[3566]}{response}");
          } else {
            return raldaDex.ErrorTable($"{raldaDex.g[3567]}{response}");
          }
        }
        // Both values are re-read from every page, so the field mask used after the loop is the
        // one from the last page.
        pageToken = raldaDex.ReadJsonValue(raldaDex.g[1264], response);
        fieldMask = raldaDex.ReadJsonValue(raldaDex.g[3568], response);

        // Rows are decoded from the g[2361] member of the response and appended to data, which is
        // replaced by the returned table.
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        data = data.AppendArrayRows(rows);
        // This check comes after the rows are appended, so the final page's rows are kept before
        // the loop exits.
        if (string.IsNullOrEmpty(pageToken)) {
          break;
        }
        page++;
        raldaDex.Ae5vj1jK.AeJ3y3jJ($"{raldaDex.g[3569]}{data.RowCount}");
      }

      // Any exception in the translation step is swallowed. Columns already translated stay
      // translated, and the rest keep their raw values.
      try {
        // A text column counts as a lookup column when its name ends with any of these suffixes.
        string[] lookupSuffixes = new string[] { raldaDex.g[3570], raldaDex.g[3571], raldaDex.g[3572], raldaDex.g[3573], raldaDex.g[3574], raldaDex.g[3575], raldaDex.g[3576], raldaDex.g[3577], raldaDex.g[3578], raldaDex.g[3579], raldaDex.g[3580], raldaDex.g[3581], raldaDex.g[3582], raldaDex.g[3583], raldaDex.g[3584], raldaDex.g[3533], raldaDex.g[3585], raldaDex.g[3586], raldaDex.g[3587], raldaDex.g[3588], raldaDex.g[3589], raldaDex.g[3590], raldaDex.g[3591], raldaDex.g[3592], raldaDex.g[3593], raldaDex.g[3594], raldaDex.g[3595] };
        var enumValues = new Dictionary<string, string>();
        // TextData is keyed by column index, and only the columns present there are candidates for
        // translation.
        foreach (int key in data.TextData.Keys) {
          if (data.ColumnNames[key] != null) {

            bool isLookup = false;
            foreach (var s in lookupSuffixes) {
              if (data.ColumnNames[key].EndsWith(s)) {
                isLookup = true;
                break;
              }
            }

            if (isLookup) {
              // The label cache is loaded from disk only once, while LookupLabels is empty. Later
              // calls reuse what is in memory.
              if (LookupLabels.Count == 0) {
                string cachedVersion = null;
                string cacheFile = raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile);
                if (raldaDex.Aek9jKg(cacheFile)) {
                  string[] lines = raldaDex.AeJVbV(cacheFile).ToArray();
                  foreach (string s in lines) {
                    // Reading stops at the first null line.
                    if (s == null) { break; }
                    // Splitting at the first comma keeps any commas in the label, which matters
                    // for the comma-joined labels AeGyQ writes. A line with no comma, or one
                    // starting with a comma, is skipped.
                    int comma = s.IndexOf(',');
                    if (comma > 0) {
                      string lookupKey = s.Substring(0, comma);
                      string lookupValue = s.Substring(comma + 1);
                      // The g[3597] line holds the ApiBaseUrl the file was built with and is not
                      // added as a label.
                      if (lookupKey == raldaDex.g[3597]) {
                        cachedVersion = lookupValue;
                      } else {
                        if (!LookupLabels.ContainsKey(lookupKey)) {
                          LookupLabels.Add(lookupKey, lookupValue.Replace("\"", string.Empty));
                        }
                      }
                    }
                  }
                  // A rebuild happens only when the cache file exists and its stored version
                  // differs from ApiBaseUrl, including a file with no version line at all. Labels
                  // already loaded from the old file stay in memory.
                  if (cachedVersion != ApiBaseUrl) {
                    // The file is emptied, a new version line is written, and then the nine lookup
                    // methods each append their own lines, all scoped to the current customer.
                    raldaDex.AekVGY(cacheFile, null);
                    var header = new List<string>() { $"{raldaDex.g[3598]}{"\""}{ApiBaseUrl}{"\""}" };
                    raldaDex.AeqjgB(cacheFile, header);
                    await Current.AeVV5x(profile, cts);
                    await Current.AeYKB(profile, customerId, loginCustomerId, cts);
                    await Current.Aeb1xG(profile, customerId, loginCustomerId, cts);
                    await Current.AeBkZ(profile, customerId, loginCustomerId, cts);
                    await Current.Ae1qZ7j(profile, customerId, loginCustomerId, cts);
                    await Current.Ae7x1xq(profile, customerId, loginCustomerId, cts);
                    await Current.AeX0z(profile, customerId, loginCustomerId, cts);
                    await Current.AeX8q(profile, customerId, loginCustomerId, cts);
                    await Current.AeGyQ(profile, customerId, loginCustomerId, cts);
                  }
                }
                // A second cache file supplies further labels, stored under a g[3600]-style prefix
                // so that columns ending in g[3595] can find them.
                cacheFile = raldaDex.CombinePath(raldaDex.UserRoot, raldaDex.g[3599]);
                if (raldaDex.Aek9jKg(cacheFile)) {
                  string[] lines = raldaDex.AeJVbV(cacheFile).ToArray();
                  foreach (string s in lines) {
                    if (s == null) { break; }
                    int comma = s.IndexOf(',');
                    if (comma > 0) {
                      string lookupKey = s.Substring(0, comma);
                      string lookupValue = s.Substring(comma + 1);
                      if (!LookupLabels.ContainsKey($"{raldaDex.g[3600]}{lookupKey}")) {
                        LookupLabels.Add("geoTargetConstants/" + lookupKey, lookupValue.Replace("\"", string.Empty));
                      }
                    }
                  }
                }
              }

              //translate from id to description
              if (data.ColumnNames[key].EndsWith(raldaDex.g[3595])) {
                // Cells in these columns are looked up with the g[3600] prefix added. A cell with
                // no matching label keeps its raw value.
                for (int row = 0; row < data.RowCount; row++) {
                  string cell = $"{raldaDex.g[3600]}{data.TextData[key][row]}";
                  if (cell != null && LookupLabels.ContainsKey(cell)) {
                    data.TextData[key][row] = LookupLabels[cell];
                  }
                }
              } else {
                // Other lookup columns match their raw cell text directly against LookupLabels.
                for (int row = 0; row < data.RowCount; row++) {
                  string cell = data.TextData[key][row];
                  if (cell != null && LookupLabels.ContainsKey(cell)) {
                    data.TextData[key][row] = LookupLabels[cell];
                  }
                }
              }

            } else if (data.ColumnNames[key].EndsWith(raldaDex.g[3601])) {
              // The enum table is fetched at most once per call, by the first enum column. If that
              // request fails, enumValues stays empty and the next enum column tries again.
              if (enumValues.Count == 0) {
                string enumQuery = raldaDex.g[3602];

                string enumResponse = await RunReportQueryAsync(token, loginCustomerId, customerId, enumQuery, null, raldaDex.g[3603], cts);
                if (!string.IsNullOrEmpty(enumResponse) && !enumResponse.StartsWith('!')) {
                  object[,] enumRows = jsonDecoder.JsonDecode(enumResponse, raldaDex.g[2361]);
                  // Only a two-column result with at least one data row is used; row 0 is the
                  // header. A repeated code makes Add throw, which the outer catch swallows,
                  // ending translation for the remaining columns.
                  if (enumRows.GetLength(0) > 1 && enumRows.GetLength(1) == 2) {
                    for (int row = 1; row < enumRows.GetLength(0); row++) {
                      enumValues.Add(enumRows[row, 0]?.ToString(), enumRows[row, 1]?.ToString());
                    }
                  }
                }
              }
              for (int row = 0; row < data.RowCount; row++) {
                string cell = data.TextData[key][row];
                if (cell != null && enumValues.ContainsKey(cell)) {
                  data.TextData[key][row] = enumValues[cell];
                }
              }
            }
          }
        }

      }
      catch { }

      // Reloads the four field maps from resourceCacheFile before the typing step reads them. Its
      // status message is ignored, so if loading fails the maps keep whatever they held before.
      Ae6q2vq7z();

      // With no field mask the output stays empty. The table built from the response is then used
      // only to fill in the mask columns.
      if (!string.IsNullOrEmpty(fieldMask)) {
        aeTable output = new aeTable();
        // Each mask entry becomes one output header. Empty entries from stray commas are skipped.
        var columns = fieldMask.Split(',', StringSplitOptions.None);
        foreach (var col in columns) {
          if (!string.IsNullOrEmpty(col)) {
            // Aeq3bvJ turns the camel-case mask entry into the snake-case key used by the field
            // maps. For example, "adGroupId" becomes "ad_group_id".
            string snakeName = Aeq3bvJ(col);
            string resourceName = Ae7qbYj(resource);
            // Builds the header by removing three parts from the mask entry: the g[3604] text, the
            // resource prefix and the g[3605] text. DisplayNameFromCamelCase then spaces the
            // words, and any g[3606] text is dropped.
            string header = DisplayNameFromCamelCase(col.Replace(raldaDex.g[3604], string.Empty).Replace(resourceName + raldaDex.g[288], string.Empty).Replace(raldaDex.g[3605], string.Empty)).Replace(raldaDex.g[3606], string.Empty);
            bool found = false;
            // Every data column that matches the mask entry is added under the same header, so one
            // entry can produce several output columns.
            foreach (int key in data.ColumnNames.Keys) {
              int kind = 1;
              string columnName = data.ColumnNames[key];
              // Column names get the same g[59]-to-g[288] replacement as AeQ9bVg, so that they
              // line up with the mask text.
              columnName = columnName.Replace(raldaDex.g[59], raldaDex.g[288]);
              if (columnName == col || columnName.StartsWith(col + raldaDex.g[288]) || columnName.StartsWith(col + raldaDex.g[1416])) {
                // A raw-value marker sets kind 99 and bypasses the type lookup below.
                foreach (var marker in rawValueMarkers) {
                  if (snakeName.Contains(marker)) {
                    kind = 99;
                  }
                }
                // Names ending in g[1267] stay text whatever their metadata says. Otherwise metric
                // metadata wins over attribute metadata, which wins over segment metadata.
                if (kind == 1 && !snakeName.EndsWith(raldaDex.g[1267])) {
                  string dataType = null;
                  if (MetricFields.ContainsKey(snakeName)) {
                    dataType = MetricFields[snakeName].AekVX5b;
                  } else if (AttributeFields.ContainsKey(snakeName)) {
                    dataType = AttributeFields[snakeName].AekVX5b;
                  } else if (SegmentFields.ContainsKey(snakeName)) {
                    dataType = SegmentFields[snakeName].AekVX5b;
                  }
                  // Kind 3 converts the column with ColumnAsDates; the five types on the next
                  // branch become numbers; any other or unknown type stays text.
                  if (dataType == raldaDex.g[3607]) {
                    kind = 3;
                  } else if (dataType == raldaDex.g[3608] || dataType == raldaDex.g[3609] || dataType == raldaDex.g[3610] || dataType == raldaDex.g[3611] || dataType == raldaDex.g[3612]) {
                    kind = 2;
                  }
                }
                found = true;
                if (kind == 1) {
                  output.addColumn(data.ColumnAsText(key), header);
                } else if (kind == 2) {
                  output.addColumn(data.ColumnAsNumbers(key), header);
                } else if (kind == 3) {
                  output.addColumn(data.ColumnAsDates(key), header);
                } else if (kind == 99) {
                  output.addColumn(data.AeQX8z2q(key), header);
                }
              }
            }
            // A mask entry with no matching data column still gets an empty column, so the output
            // keeps one column per mask entry even when no rows came back.
            if (!found) {
              output.AddEmptyColumn(header);
            }
          }
        }

        // result is still the empty table created at the start, so this branch always takes output
        // as it is.
        if (result.RowCount == 0) {
          result = output;
        } else {
          result = result.AppendTableRows(output);
        }
      }
      // UnpivotNumberedHeaders runs on every path, including the empty table left when no field
      // mask arrived.
      result = result.UnpivotNumberedHeaders();
      return result.objects();
    }

    /// <summary>
    /// Recursive multi-key sort that appends table row numbers to sorted. rows == null means the
    /// whole table; otherwise entry i of rows is the table row behind position i of the extracted
    /// values. Runs of equal values at one level are sorted again by the next key. Returns null on
    /// success and passes up any non-empty message from a deeper level.
    /// </summary>
    private string SortRows(List<int> rows, aeTable table, ref List<int> sorted, int level, List<int> sortColumns, Dictionary<int, bool> sortFlags) {
      // Stops once level has gone past the last sort column, and also when a sort column index
      // lies beyond the table's columns.
      if (level > sortColumns.Count - 1) {
        return null;
      }
      int column = sortColumns[level];
      bool sortFlag = false;
      // A column with no entry in sortFlags uses false.
      if (sortFlags.ContainsKey(column)) {
        sortFlag = sortFlags[column];
      }
      if (column >= table.ColumnNames.Count) { return null; }
      int columnType = table.GetColumnType(column);

      List<int> order;
      string[] texts = new string[0];
      double?[] numbers = new double?[0];
      int compareKind = 0;
      // Column type 1 is compared as text, type 2 as numbers, type 3 as numbers through
      // ColumnAsNumbers, and any other type as text.
      if (columnType == 1) {
        compareKind = 1;
        // When the column label equals g[1827], seven cell values are swapped for other texts
        // before sorting. This changes only the sort keys in texts, not the table.
        if (table.GetColumnLabel(column) == raldaDex.g[1827]) {
          var replacements = new Dictionary<string, string>();

          replacements.Add(raldaDex.g[1828], raldaDex.g[652]);
          replacements.Add(raldaDex.g[1829], raldaDex.g[1830]);
          replacements.Add(raldaDex.g[1831], raldaDex.g[1832]);
          replacements.Add(raldaDex.g[1833], raldaDex.g[1834]);
          replacements.Add(raldaDex.g[1835], raldaDex.g[1836]);
          replacements.Add(raldaDex.g[1837], raldaDex.g[1838]);
          replacements.Add(raldaDex.g[1839], raldaDex.g[1840]);

          // A whole-table pass builds a new array, so the substitutions never reach
          // table.TextData.
          if (rows == null) {
            texts = new string[table.RowCount];
            for (int k = 0; k < table.RowCount; k++) {
              string value = table.TextData[column][k];
              if (value != null && replacements.ContainsKey(value)) {
                texts[k] = replacements[value];
              } else {
                texts[k] = value;
              }
            }
          } else {
            texts = table.GetTextColumnRows(column, rows);
            for (int k = 0; k < texts.Count(); k++) {
              string value = texts[k];
              if (value != null && replacements.ContainsKey(value)) {
                texts[k] = replacements[value];
              }
            }
          }
        } else {
          if (rows == null) {
            // Clone gives HeapSortIndexes its own copy to rearrange, since that method takes the
            // array by ref.
            texts = (string[])table.GetTextColumn(column).Clone();
          } else {
            texts = table.GetTextColumnRows(column, rows);
          }
        }
        order = HeapSortIndexes(ref texts, sortFlag);
      } else if (columnType == 2) {
        compareKind = 2;
        if (rows == null) {
          numbers = (double?[])table.GetNumberColumn(column).Clone();
        } else {
          numbers = table.GetNumberColumnRows(column, rows);
        }
        // texts and numbers are passed by ref, so the duplicate check below reads them in the
        // order HeapSortIndexes leaves them, lined up with order.
        order = HeapSortIndexes(ref numbers, sortFlag);
      } else if (columnType == 3) {
        compareKind = 2;
        if (rows == null) {
          numbers = (double?[])table.ColumnAsNumbers(column).Clone();
        } else {
          numbers = table.ColumnRowsAsNumbers(column, rows);
        }
        order = HeapSortIndexes(ref numbers, sortFlag);
      } else {
        compareKind = 1;
        if (rows == null) {
          texts = (string[])table.GetTextColumn(column).Clone();
        } else {
          texts = table.GetTextColumnRows(column, rows);
        }
        order = HeapSortIndexes(ref texts, sortFlag);
      }

      // Collects the rows of the current run of equal values. Example with values [a, a, b]:
      // position 0 equals position 1, so it joins the group. Position 1 differs from position 2,
      // so it closes the group [r0, r1], which is sorted by the next key. Position 2 has no group
      // and goes straight to sorted.
      List<int> group = new List<int>();
      for (int c = 0; c < order.Count; c++) {

        bool deDup = false;
        // The last position never counts as a duplicate, because it has no next value to compare
        // with.
        if (c < order.Count - 1) {
          if (compareKind == 1) {
            if (texts[c] == texts[c + 1]) {
              deDup = true;
            }
          } else if (compareKind == 2) {
            if (numbers[c] == numbers[c + 1]) {
              deDup = true;
            }
          }
        }

        // order holds positions within the extracted values, so a sub-range pass maps them back
        // through rows to get table row numbers.
        if (deDup) {
          if (rows == null) {
            group.Add(order[c]);
          } else {
            group.Add(rows[order[c]]);
          }
        } else {
          // A non-duplicate that closes a run is added to the group first, because it equals the
          // values before it.
          if (group.Count > 0) {

            if (rows == null) {
              group.Add(order[c]);
            } else {
              group.Add(rows[order[c]]);
            }

            // At the last key there is nothing left to sort the tie by, so the run is appended in
            // the order it came out of the heap.
            if (level < sortColumns.Count - 1) {
              string error = SortRows(group, table, ref sorted, level + 1, sortColumns, sortFlags);
              if (!string.IsNullOrEmpty(error)) {
                return error;
              }
            } else {
              foreach (var r in group) {
                sorted.Add(r);
              }
            }
            // A new list rather than Clear(), so a list already handed to the recursive call is
            // never changed afterwards.
            group = new List<int>();
          } else {
            if (rows == null) {
              sorted.Add(order[c]);
            } else {
              sorted.Add(rows[order[c]]);
            }
          }
        }

      }
      return null;
    }

    /// <summary>
    /// Returns the original positions of values in their final order. The array is first heapified
    /// with SiftDown, then Aex7vwy is applied to the root and the last unsorted slot, and the
    /// shrunk heap is sifted again. values must be a private copy, because it is rearranged in
    /// place.
    /// </summary>
    private List<int> HeapSortIndexes<T>(ref T[] values, bool sortFlag) {
      int length = values.GetLength(0);
      int[] indexes = new int[length];
      for (int i = 0; i < length; i++) {
        indexes[i] = i;
      }

      // Positions from length/2 - 1 down to 0 are the ones with children. An array of 0 or 1 items
      // skips both loops and returns its identity order.
      for (int i = length / 2 - 1; i >= 0; i--) {
        SiftDown<T>(i, length, ref values, ref indexes, sortFlag);
      }
      for (int end = length - 1; end >= 1; end--) {
        Aex7vwy<T>(0, end, ref values, ref indexes);
        SiftDown<T>(0, end, ref values, ref indexes, sortFlag);
      }

      return indexes.ToList();
    }

    /// <summary>
    /// Moves the value at start down through its children while a child Precedes it, applying
    /// Aex7vwy to both the values and the indexes. Only positions below end belong to the heap.
    /// </summary>
    private void SiftDown<T>(int start, int end, ref T[] values, ref int[] indexes, bool sortFlag) {
      int child;
      int left = 2 * start + 1;
      int right = left + 1;
      while (true) {
        try {
          // The loop ends when start has no child inside the heap or when neither child Precedes
          // the value at start.
          if (left >= end) { break; }
          if (right >= end) {
            // When both children exist, the one that Precedes the other is the one compared
            // against start.
            child = left;
          } else if (Precedes<T>(values[right], values[left], sortFlag)) {
            child = right;
          } else {
            child = left;
          }
          if (Precedes<T>(values[child], values[start], sortFlag)) {
            Aex7vwy<T>(start, child, ref values, ref indexes);
            start = child;
            left = 2 * child + 1;
            right = left + 1;
          } else {
            break;
          }

        }
        catch { }
      }
    }
    /// <summary>
    /// Decides heap priority. A null first value always precedes, even when second is also null,
    /// and a non-null value never precedes a null, whatever sortFlag says. Otherwise sortFlag false
    /// favours the smaller value under Comparer&lt;T&gt;.Default and true favours the larger one.
    /// </summary>
    private bool Precedes<T>(T first, T second, bool sortFlag) {
      if (first == null) { return true; }
      if (second == null) { return false; }
      var comparison = Comparer<T>.Default.Compare(first, second);
      if (sortFlag) {
        if (comparison > 0) {
          return true;
        } else {
          return false;
        }
      } else {
        if (comparison < 0) {
          return true;
        } else {
          return false;
        }
      }
    }


    /// <summary>Thin wrapper around the shared http helper that returns the content or an error description</summary>
    internal static async Task<string> AeJQg2k(string method, string url, string token, NameValueCollection headers, string contentType, string body, bool option, int attempts, string label, CancellationTokenSource cts) {

      // A token cancelled before the request returns null, while one cancelled during the request
      // returns the g[48] text.
      if (cts.IsCancellationRequested) { return null; }

      // The request parameters are passed on as given. The helper's response exposes Content,
      // ExceptionMessage, status code and reason.
      var response = await raldaDex.AeXv4gz(method, url, token, headers, contentType, body, option, attempts, label, cts);

      if (cts.IsCancellationRequested) { return raldaDex.g[48]; }

      // No content with an exception message returns that message at once. No content without a
      // message triggers exactly one retry, with the label suffixed by g[1830].
      if (response.Content == null) {
        if (!string.IsNullOrEmpty(response.ExceptionMessage)) {
          return response.ExceptionMessage;
        }
        response = await raldaDex.AeXv4gz(method, url, token, headers, contentType, body, option, attempts, $"{label}{raldaDex.g[1830]}", cts);
        // A retry that succeeds returns its content. A retry that fails without an exception
        // message falls through and builds the status text from the retry's response.
        if (response.Content != null && response.IsSuccessStatusCode) {
          return response.Content;
        } else if (!string.IsNullOrEmpty(response.ExceptionMessage)) {
          return response.ExceptionMessage;
        }
      } else {
        // A first response with content and a success status is the normal return path.
        if (response.IsSuccessStatusCode) {
          return response.Content;
        }
        if (!string.IsNullOrEmpty(response.ExceptionMessage)) {
          return response.ExceptionMessage;
        }
      }

      // Failure text: g[190], the numeric status, a space, then a reason that is the reason phrase
      // plus the body flattened onto one line.
      string recasted = $"{raldaDex.g[190]}{response.StatusCode.ToString()}{" "}";
      string reason = $"{response.ReasonPhrase}{" "}{response.Content?.Replace('\n', ' ').Replace("\r", string.Empty)}";

      // When the body is an error object, its message and code replace the reason. A first detail
      // carrying a code at the g[3626] path replaces it again. Any shape mismatch stops the
      // parsing, and the last reason set is kept.
      if (response.Content != null) {
        var json = Json.JsonDecode(response.Content);
        try {
          var jsonError = ((System.Collections.Hashtable)json)[raldaDex.g[47]];
          var jsonMessage = ((Hashtable)jsonError)[raldaDex.g[2388]];
          var jsonCode = ((Hashtable)jsonError)[raldaDex.g[2958]];
          reason = $"{jsonMessage.ToString()}{" "}{(jsonCode != null ? jsonCode.ToString() : null)}";
          var jsonDetails = ((Hashtable)jsonError)[raldaDex.g[3625]];
          if (jsonDetails != null) {
            var jsonDetailsIdx = ((Hashtable)((ArrayList)jsonDetails)[0])[raldaDex.g[3626]];
            if (jsonDetailsIdx != null) {
              var jsonDetailsIdx2 = ((Hashtable)((ArrayList)jsonDetailsIdx)[0])[raldaDex.g[2958]];
              if (!string.IsNullOrEmpty(jsonDetailsIdx2?.ToString())) {
                reason = jsonDetailsIdx2?.ToString();
              }
            }
          }
        }
        //Ignore extra error messages, so we'll just continue
        catch { }
      }

      // Reasons over 610 characters keep their first and last 300 characters around a separator
      // and a line break. For example, a 1000-character reason keeps characters 0–299 and 700–999.
      if (reason.Length > 610) {
        reason = $"{reason.Substring(0, 300)}{raldaDex.g[189]}{Environment.NewLine}{raldaDex.g[189]}{reason.Substring(reason.Length - 300)}";
      }
      return $"{recasted}{reason}";
    }


    /// <summary>
    /// Returns the accounts reachable from the profile, keyed by id. A cached non-empty result is
    /// reused, and a fresh result is cached only when a token was obtained and the account list
    /// request succeeded.
    /// </summary>
    internal async Task<Dictionary<string, AdsCustomer>> GetCustomersAsync(string profile, CancellationTokenSource cts) {
      // An entry whose dictionary is empty counts as uncached and is fetched again.
      if (CustomersByProfile.ContainsKey(profile) && CustomersByProfile[profile].Count > 0) {
        return CustomersByProfile[profile];
      }
      Dictionary<string, AdsCustomer> customers = new Dictionary<string, AdsCustomer>();
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3627]);
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      // Without a token the empty dictionary comes back and nothing is cached, which is the only
      // way callers receive a count of zero.
      if (!string.IsNullOrEmpty(token)) {
        List<string> resourceNames = new List<string>();
        var headers = new NameValueCollection();
        headers.Add(raldaDex.g[3628], raldaDex.AeX7v1b1b(AdsAccounts.Ae3qg4gv));
        string url = $"{ApiBaseUrl}{raldaDex.g[3629]}";
        // Lists the root accounts the token can reach, with up to 100 attempts passed through
        // AeJQg2k.
        string response = await AeJQg2k("GET", url, token, headers, null, null, false, 100, raldaDex.g[3630], cts).ConfigureAwait(false);
        // A failure becomes a one-entry dictionary whose id is g[47] and whose name is the
        // message. It is returned without being cached, so the next call tries again.
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          var error = new AdsCustomer();
          error.id = raldaDex.g[47];
          error.name = response;
          customers.Add(error.id, error);
          return customers;
        }
        // Column 0 of every decoded row holds a resource name. Empty names and repeats are
        // skipped.
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[3631]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          if (rows.GetLength(1) > 0) {
            for (int row = 0; row < rowCount; row++) {
              string resourceName = rows[row, 0]?.ToString();
              if (!string.IsNullOrEmpty(resourceName) && !resourceNames.Contains(resourceName)) {
                resourceNames.Add(resourceName);
              }
            }
          }
        }

        foreach (string s in resourceNames) {
          // Removing the g[3632] prefix leaves the root id, which AddClientCustomers sends as the
          // login customer id.
          string rootId = s.Replace(raldaDex.g[3632], string.Empty);
          customers = await AddClientCustomers(token, customers, rootId, cts);
        }

        // A placeholder entry stands in for an empty tree. Because it is cached, later calls
        // return it without a new request.
        if (customers.Count == 0) {
          var ds = new AdsCustomer();
          ds.id = raldaDex.g[47];
          ds.name = raldaDex.g[3633];
          customers.Add(ds.id, ds);
        }


        if (CustomersByProfile.ContainsKey(profile)) {
          CustomersByProfile[profile] = customers;
        } else {
          CustomersByProfile.Add(profile, customers);
        }

      }
      return customers;
    }

    /// <summary>
    /// Adds every client account visible under loginCustomerId to customers, tagging each one with
    /// that id, and descends into managers.
    /// </summary>
    private async Task<Dictionary<string, AdsCustomer>> AddClientCustomers(string token, Dictionary<string, AdsCustomer> customers, string loginCustomerId, CancellationTokenSource cts) {
      // An empty id returns the dictionary unchanged.
      if (string.IsNullOrEmpty(loginCustomerId)) {
        return customers;
      }
      raldaDex.Ae5vj1jK.AeJ3y3jJ($"{raldaDex.g[3634]}{loginCustomerId}");

      var headers = new NameValueCollection();
      headers.Add(raldaDex.g[3628], raldaDex.AeX7v1b1b(AdsAccounts.Ae3qg4gv));
      // The account being queried is sent as the login customer, so its clients are visible to the
      // query.
      headers.Add(raldaDex.g[3635], loginCustomerId);
      string url = $"{ApiBaseUrl}{raldaDex.g[3632]}{loginCustomerId}{raldaDex.g[3636]}";
      // The body is a raw JSON string. The g[3637] text is spliced into the column list, so it
      // must keep valid JSON and query syntax.
      string sql = "{\"query\": \"SELECT customer_client.client_customer,customer_client.level,customer_client.manager," + raldaDex.g[3637] + "customer_client.id FROM customer_client\"}";
      string response = await AeJQg2k("POST", url, token, headers, "application/json", sql, false, 100, raldaDex.g[3638], cts).ConfigureAwait(false);
      // A failed request leaves the dictionary as it was; accounts already collected from other
      // roots are kept.
      if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
        return customers;
      }

      object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
      if (rows != null && rows.GetType().IsArray) {
        int rowCount = rows.GetLength(0);
        int columnCount = rows.GetLength(1);
        // Row 0 holds the column names, so columns are matched by header text rather than by
        // position.
        for (int row = 1; row < rowCount; row++) {
          var customer = new AdsCustomer();
          for (int i = 0; i < columnCount; i++) {
            if (rows[0, i]?.ToString() == raldaDex.g[3639]) {
              customer.id = rows[row, i]?.ToString();
            } else if (rows[0, i]?.ToString() == raldaDex.g[3640]) {
              customer.name = rows[row, i]?.ToString();
            } else if (rows[0, i]?.ToString() == raldaDex.g[3641]) {
              customer.clientCustomer = rows[row, i]?.ToString();
            } else if (rows[0, i]?.ToString() == raldaDex.g[3642]) {
              customer.level = rows[row, i]?.ToString();
            } else if (rows[0, i]?.ToString() == raldaDex.g[3643]) {
              customer.Aeb6zzk = rows[row, i]?.ToString();
            } else if (rows[0, i]?.ToString() == raldaDex.g[3644]) {
              customer.manager = rows[row, i]?.ToString();
            }
          }
          // Each account remembers the login id it was found under, which AegjY later sends when
          // querying that account.
          customer.loginCustomerId = loginCustomerId;
          // An id already present is skipped along with its subtree, which also stops recursion
          // when the same account appears under two managers.
          if (!customers.ContainsKey(customer.id)) {
            customers.Add(customer.id, customer);
            // Only accounts whose manager value equals g[175] are queried for their own clients,
            // using the account as the new login id.
            if (customer.manager == raldaDex.g[175]) {
              customers = await AddClientCustomers(token, customers, customer.id, cts);
            }
          }
        }
      }
      return customers;
    }
    /// <summary>
    /// Posts one query for customerId and returns the raw response or the failure text from
    /// AeJQg2k. A null or empty pageToken requests the first page.
    /// </summary>
    internal async Task<string> RunReportQueryAsync(string token, string loginCustomerId, string customerId, string query, string pageToken, string label, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      string json = "{\"query\":\"";
      // JsonEncodedText escapes quotes, backslashes and control characters, so the query can be
      // placed inside the hand-built JSON string. The page token is inserted as it is.
      string escapedQuery = System.Text.Json.JsonEncodedText.Encode(query.ToString()).Value;
      if (string.IsNullOrEmpty(pageToken)) {
        json = json + escapedQuery + "\"}";
      } else {
        json = json + escapedQuery + "\",\"pageToken\":\"" + pageToken + "\"}";
      }

      var headers = new NameValueCollection();
      headers.Add(raldaDex.g[3628], raldaDex.AeX7v1b1b(AdsAccounts.Ae3qg4gv));
      // The login header is added only when a login id is known.
      if (!string.IsNullOrEmpty(loginCustomerId)) {
        headers.Add(raldaDex.g[3645], loginCustomerId);
      }
      // The customer id sits between the g[3632] prefix and the g[3636] suffix of the URL.
      string url = $"{ApiBaseUrl}{raldaDex.g[3632]}{customerId}{raldaDex.g[3636]}";
      return await AeJQg2k("POST", url, token, headers, "application/json", json, false, 100, label, cts).ConfigureAwait(false);
    }

    #region Enum core source
    /// <summary>
    /// Fetches field metadata from the API and hands it to ParseFieldMetadata. Returns null on
    /// success, or a message starting with "!Error" or '!' on failure.
    /// </summary>
    internal async Task<string> AeVV5x(string profile, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      string result = null;
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3646]);
      try {
        // A missing token returns a message built from g[3564] and the profile, without the
        // "!Error" prefix used below.
        string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
        if (string.IsNullOrEmpty(token)) {
          return $"{raldaDex.g[3564]}{raldaDex.MessageSeparator}{profile}";
        }
        var headers = new NameValueCollection();
        headers.Add(raldaDex.g[3628], raldaDex.AeX7v1b1b(AdsAccounts.Ae3qg4gv));
        string url = $"{ApiBaseUrl}{raldaDex.g[3647]}";
        string fieldQuery = raldaDex.g[3648];
        string sql = "{\"query\":\"" + fieldQuery + "\"}";
        string response = await AeJQg2k("POST", url, token, headers, "application/json", sql, false, 100, raldaDex.g[3649], cts).ConfigureAwait(false);
        // An empty response is turned into the same "!Error" form as other failures.
        if (string.IsNullOrEmpty(response)) {
          response = $"!Error {raldaDex.g[2098]}";
        }
        if (response.StartsWith('!')) {
          return response;
        } else {
          // The parser's own result becomes the return value, so its error for too few resources
          // reaches the caller.
          result = ParseFieldMetadata(response);
        }
      }
      catch (Exception ex) {
        // Exceptions are turned into an "!Error" message, including the one SortedDictionary.Add
        // throws when two entries share a name.
        result = $"!Error {raldaDex.MessageSeparator}{ex?.Message}";
      }
      return result;
    }

    /// <summary>
    /// Rebuilds the four field maps from the metadata response, derives relationships between
    /// resources, attributes, segments and metrics, then saves everything through AeqwYq. Returns
    /// null on success.
    /// </summary>
    private string ParseFieldMetadata(string response) {
      //clear these because they might not match exactly with the latest version
      AttributeFields.Clear();
      MetricFields.Clear();
      ResourceFields.Clear();
      SegmentFields.Clear();

      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3650]);
      // Anything other than a JSON object, or a missing or non-list g[2361] member, leaves the
      // maps empty, which the count check below reports.
      object parsed = zenvoLor.JsonMapDecoder.JsonDecode(response);
      if (parsed.GetType() == typeof(JsonObjectMap<string, object>)) {
        JsonObjectMap<string, object> root = (JsonObjectMap<string, object>)parsed;
        if (root.ContainsKey(raldaDex.g[2361]) && root[raldaDex.g[2361]].GetType() == typeof(ArrayList)) {
          ArrayList results = (ArrayList)root[raldaDex.g[2361]];
          int count = results.Count;
          for (int i = 0; i < count; i++) {
            // Each result item becomes one AdsField. Items without a name are dropped, and so are
            // items whose category matches none of the four.
            AdsField field = new AdsField();
            if (results[i] != null && results[i].GetType() == typeof(JsonObjectMap<string, object>)) {
              string category = null;
              JsonObjectMap<string, object> item = (JsonObjectMap<string, object>)results[i];
              if (item != null) {
                if (item.ContainsKey(raldaDex.g[3651])) {
                  field.AexXBW = (string)item[raldaDex.g[3651]];
                }
                if (item.ContainsKey(raldaDex.g[3505])) {
                  category = (string)item[raldaDex.g[3505]];
                }
                if (item.ContainsKey(raldaDex.g[699])) {
                  field.name = (string)item[raldaDex.g[699]];
                  field.Ae8x3vxQ = DisplayNameFromSnakeCase(field.name).Replace(raldaDex.g[3606], string.Empty);
                }
                if (item.ContainsKey(raldaDex.g[3652])) {
                  field.AekVX5b = (string)item[raldaDex.g[3652]];
                }
                if (item.ContainsKey(raldaDex.g[3653])) {
                  field.Aevjzv = (string)item[raldaDex.g[3653]];
                }
                // Each flag is true only when the key is present and holds a JSON boolean; any
                // other value gives false.
                if (item.ContainsKey(raldaDex.g[3654]) && item[raldaDex.g[3654]].GetType() == typeof(bool)) {
                  field.Ae5kXYX = (bool)item[raldaDex.g[3654]];
                } else {
                  field.Ae5kXYX = false;
                }
                if (item.ContainsKey(raldaDex.g[3655]) && item[raldaDex.g[3655]].GetType() == typeof(bool)) {
                  field.Ae6kJvZ = (bool)item[raldaDex.g[3655]];
                } else {
                  field.Ae6kJvZ = false;
                }
                if (item.ContainsKey(raldaDex.g[3656]) && item[raldaDex.g[3656]].GetType() == typeof(bool)) {
                  field.AeV4qv1x = (bool)item[raldaDex.g[3656]];
                } else {
                  field.AeV4qv1x = false;
                }
                if (item.ContainsKey(raldaDex.g[3657]) && item[raldaDex.g[3657]].GetType() == typeof(bool)) {
                  field.AeXgq3b = (bool)item[raldaDex.g[3657]];
                } else {
                  field.AeXgq3b = false;
                }

                // The foreach casts each list element to string, so a non-string element throws
                // out to AeVV5x's catch.
                if (item.ContainsKey(raldaDex.g[3658]) && item[raldaDex.g[3658]].GetType() == typeof(ArrayList)) {
                  foreach (string s1 in (ArrayList)item[raldaDex.g[3658]]) {
                    field.AeqGVq.Add(s1);
                  }
                }
                if (item.ContainsKey(raldaDex.g[3659]) && item[raldaDex.g[3659]].GetType() == typeof(ArrayList)) {
                  foreach (string s1 in (ArrayList)item[raldaDex.g[3659]]) {
                    field.AexW1yG.Add(s1);
                  }
                }
                if (item.ContainsKey(raldaDex.g[2227]) && item[raldaDex.g[2227]].GetType() == typeof(ArrayList)) {
                  foreach (string s1 in (ArrayList)item[raldaDex.g[2227]]) {
                    field.Aevk0jy.Add(s1);
                  }
                }
                if (item.ContainsKey(raldaDex.g[2799]) && item[raldaDex.g[2799]].GetType() == typeof(ArrayList)) {
                  foreach (string s1 in (ArrayList)item[raldaDex.g[2799]]) {
                    field.AeV2qk0b.Add(s1);
                  }
                }
                if (item.ContainsKey(raldaDex.g[3660]) && item[raldaDex.g[3660]].GetType() == typeof(ArrayList)) {
                  foreach (string s1 in (ArrayList)item[raldaDex.g[3660]]) {
                    field.AeJ9w1yJ.Add(s1);
                  }
                }
                // Map Add throws on a repeated name, which aborts the whole parse.
                if (!string.IsNullOrEmpty(field.name)) {
                  if (category == raldaDex.g[3661]) {
                    ResourceFields.Add(field.name, field);
                  } else if (category == raldaDex.g[3662]) {
                    AttributeFields.Add(field.name, field);
                  } else if (category == raldaDex.g[3663]) {
                    SegmentFields.Add(field.name, field);
                  } else if (category == raldaDex.g[3664]) {
                    MetricFields.Add(field.name, field);
                  }
                }
              }
            }
          }
        }
      }


      // Fewer than 10 resources is treated as an incomplete response. The maps keep the partial
      // data and AeqwYq is not called.
      if (ResourceFields.Count < 10) {
        return $"{"!Error"}{" "}{raldaDex.g[3665]}";
      }

      //Create the resource to attribute relationship
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3666]);
      // An attribute belongs to a resource when its name starts with the resource name followed by
      // g[288]. Each resource keeps these in AekQkB without repeats.
      foreach (var key in ResourceFields.Keys) {
        AdsField resource = ResourceFields[key];
        try {
          foreach (var key2 in AttributeFields.Keys) {
            if (key2.StartsWith($"{key}{raldaDex.g[288]}") && !resource.AekQkB.Contains(key2)) {
              resource.AekQkB.Add(key2);
            }
          }
        }
        catch { }
      }

      //What's referenced by a resource as selectable tells us which other resources can be selected alongside it
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3667]);
      // Names in AeV2qk0b that are themselves resources, and do not start with g[3605], move into
      // AeJ3k6v4x. The second loop removes them only after the first is done, because a list
      // cannot change while it is being enumerated.
      foreach (var key in ResourceFields.Keys) {
        AdsField resource = ResourceFields[key];
        foreach (var s in resource.AeV2qk0b) {
          if (!s.StartsWith(raldaDex.g[3605]) && ResourceFields.ContainsKey(s)) {
            resource.AeJ3k6v4x.Add(s);
          }
        }
        foreach (var s in resource.AeJ3k6v4x) {
          resource.AeV2qk0b.Remove(s);
        }
      }

      //Create a many-to-many join table identifier
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3668]);
      // Fills Ae2j0z5jV for each resource: for each of its metrics, segments, related resources
      // and AeqGVq entries, the other fields whose AeJ9w1yJ list does not name it. This must run
      // after the move above, so that segment lists no longer contain resources.
      foreach (var key in ResourceFields.Keys) {
        AdsField resource = ResourceFields[key];

        // A metric's list holds the segments, then the related resources, that do not exclude it.
        foreach (var metric in resource.Aevk0jy) {
          List<string> compatible = new List<string>();
          foreach (var segment in resource.AeV2qk0b) {
            if (SegmentFields.ContainsKey(segment)) {
              if (!SegmentFields[segment].AeJ9w1yJ.Contains(metric) && !compatible.Contains(segment)) {
                compatible.Add(segment);
              }
            }
          }
          foreach (var related in resource.AeJ3k6v4x) {
            if (ResourceFields.ContainsKey(related)) {
              if (!ResourceFields[related].AeJ9w1yJ.Contains(metric) && !compatible.Contains(related)) {
                compatible.Add(related);
              }
            }
          }
          resource.Ae2j0z5jV.Add(metric, compatible);
        }

        // A segment's list holds the metrics, then the other segments, the related resources and
        // the AeqGVq resources that do not exclude it.
        foreach (var segment in resource.AeV2qk0b) {
          List<string> compatible = new List<string>();
          foreach (var metric in resource.Aevk0jy) {
            if (MetricFields.ContainsKey(metric)) {
              if (!MetricFields[metric].AeJ9w1yJ.Contains(segment) && !compatible.Contains(metric)) {
                compatible.Add(metric);
              }
            }
          }
          foreach (var other in resource.AeV2qk0b) {
            if (SegmentFields.ContainsKey(other)) {
              if (!SegmentFields[other].AeJ9w1yJ.Contains(segment) && other != segment && !compatible.Contains(other)) {
                compatible.Add(other);
              }
            }
          }
          foreach (var related in resource.AeJ3k6v4x) {
            if (ResourceFields.ContainsKey(related)) {
              if (!ResourceFields[related].AeJ9w1yJ.Contains(segment) && !compatible.Contains(related)) {
                compatible.Add(related);
              }
            }
          }
          foreach (var attribute in resource.AeqGVq) {
            if (ResourceFields.ContainsKey(attribute)) {
              if (!ResourceFields[attribute].AeJ9w1yJ.Contains(segment) && !compatible.Contains(attribute)) {
                compatible.Add(attribute);
              }
            }
          }
          resource.Ae2j0z5jV.Add(segment, compatible);
        }

        // A related resource's list holds the metrics, segments, other related resources and
        // AeqGVq resources that do not exclude it, never itself.
        foreach (var related in resource.AeJ3k6v4x) {
          List<string> compatible = new List<string>();
          foreach (var metric in resource.Aevk0jy) {
            if (MetricFields.ContainsKey(metric)) {
              if (!MetricFields[metric].AeJ9w1yJ.Contains(related) && !compatible.Contains(metric)) {
                compatible.Add(metric);
              }
            }
          }
          foreach (var segment in resource.AeV2qk0b) {
            if (SegmentFields.ContainsKey(segment)) {
              if (!SegmentFields[segment].AeJ9w1yJ.Contains(related) && !compatible.Contains(segment)) {
                compatible.Add(segment);
              }
            }
          }
          foreach (var other in resource.AeJ3k6v4x) {
            if (ResourceFields.ContainsKey(other)) {
              if (!ResourceFields[other].AeJ9w1yJ.Contains(related) && other != related && !compatible.Contains(other)) {
                compatible.Add(other);
              }
            }
          }
          foreach (var attribute in resource.AeqGVq) {
            if (ResourceFields.ContainsKey(attribute)) {
              if (!ResourceFields[attribute].AeJ9w1yJ.Contains(related) && attribute != related && !compatible.Contains(attribute)) {
                compatible.Add(attribute);
              }
            }
          }
          resource.Ae2j0z5jV.Add(related, compatible);
        }

        // An AeqGVq entry's list is built the same way: metrics, segments, related resources and
        // other AeqGVq resources that do not exclude it.
        foreach (var attribute in resource.AeqGVq) {
          List<string> compatible = new List<string>();
          foreach (var metric in resource.Aevk0jy) {
            if (MetricFields.ContainsKey(metric)) {
              if (!MetricFields[metric].AeJ9w1yJ.Contains(attribute) && !compatible.Contains(metric)) {
                compatible.Add(metric);
              }
            }
          }
          foreach (var segment in resource.AeV2qk0b) {
            if (SegmentFields.ContainsKey(segment)) {
              if (!SegmentFields[segment].AeJ9w1yJ.Contains(attribute) && !compatible.Contains(segment)) {
                compatible.Add(segment);
              }
            }
          }
          foreach (var related in resource.AeJ3k6v4x) {
            if (ResourceFields.ContainsKey(related)) {
              if (!ResourceFields[related].AeJ9w1yJ.Contains(attribute) && related != attribute && !compatible.Contains(related)) {
                compatible.Add(related);
              }
            }
          }
          foreach (var other in resource.AeqGVq) {
            if (ResourceFields.ContainsKey(other)) {
              if (!ResourceFields[other].AeJ9w1yJ.Contains(attribute) && other != attribute && !compatible.Contains(other)) {
                compatible.Add(other);
              }
            }
          }
          resource.Ae2j0z5jV.Add(attribute, compatible);
        }

      }

      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3669]);
      // Written to disk only after every relationship list is complete, so the cache that
      // Ae6q2vq7z reads holds the derived lists.
      AeqwYq();

      return null;
    }

    /// <summary>
    /// Serializes the four field maps into one JSON object keyed by group and writes it to
    /// resourceCacheFile under UserRoot.
    /// </summary>
    internal void AeqwYq() {
      Dictionary<string, SortedDictionary<string, AdsField>> groups = new Dictionary<string, SortedDictionary<string, AdsField>>();
      // These four group keys must match the keys Ae6q2vq7z checks when it assigns the groups
      // back.
      groups.Add(raldaDex.g[3670], ResourceFields);
      groups.Add(raldaDex.g[3671], AttributeFields);
      groups.Add(raldaDex.g[2799], SegmentFields);
      groups.Add(raldaDex.g[2227], MetricFields);
      Hashtable root = new Hashtable();
      foreach (var key in groups.Keys) {
        SortedDictionary<string, AdsField> group = groups[key];
        Hashtable items = new Hashtable();
        foreach (var key2 in group.Keys) {
          AdsField field = group[key2];

          // AexXBW, Aevjzv and AeXgq3b are not written, so fields reloaded by Ae6q2vq7z keep their
          // default values for them.
          Hashtable entry = new Hashtable();
          entry.Add(raldaDex.g[699], field.name);
          entry.Add(raldaDex.g[3672], field.Ae8x3vxQ);
          entry.Add(raldaDex.g[3673], field.AekVX5b);
          entry.Add(raldaDex.g[3654], field.Ae5kXYX);
          entry.Add(raldaDex.g[3655], field.Ae6kJvZ);
          entry.Add(raldaDex.g[3656], field.AeV4qv1x);

          // Each list is copied into an ArrayList, so the saved JSON holds plain arrays of
          // strings.
          var attributes = new ArrayList(field.AeqGVq);
          entry.Add(raldaDex.g[3674], attributes);
          var children = new ArrayList(field.AekQkB);
          entry.Add(raldaDex.g[3671], children);
          var selectable = new ArrayList(field.AexW1yG);
          entry.Add(raldaDex.g[3675], selectable);
          ArrayList metrics = new ArrayList(field.Aevk0jy);
          entry.Add(raldaDex.g[2227], metrics);
          var related = new ArrayList(field.AeJ3k6v4x);
          entry.Add(raldaDex.g[3676], related);
          ArrayList segments = new ArrayList(field.AeV2qk0b);
          entry.Add(raldaDex.g[2799], segments);

          // The compatibility map is written as an object whose members each hold an array of
          // field names.
          Hashtable joins = new Hashtable();
          foreach (var key5 in field.Ae2j0z5jV.Keys) {
            ArrayList values = new ArrayList(field.Ae2j0z5jV[key5]);
            joins.Add(key5, values);
          }

          entry.Add(raldaDex.g[3677], joins);
          items.Add(key2, entry);
        }
        root.Add(key, items);
      }

      string json = System.Text.Json.JsonSerializer.Serialize(root);

      raldaDex.Ae2x1vbX(raldaDex.UserRoot, resourceCacheFile, json);
    }

    /// <summary>
    /// Replaces the four field maps with the contents of resourceCacheFile. Returns null on
    /// success, or a message when the file is missing, empty or cannot be read.
    /// </summary>
    internal string Ae6q2vq7z() {
      // The missing-file and empty-file exits come before the clears, so the maps in memory are
      // kept in those cases.
      if (!raldaDex.Aek9jKg(raldaDex.CombinePath(raldaDex.UserRoot, resourceCacheFile))) {
        return raldaDex.g[3678];
      }
      string json = raldaDex.AeXWw2v(raldaDex.UserRoot, resourceCacheFile);
      if (string.IsNullOrEmpty(json)) {
        return raldaDex.g[3679];
      }

      //clear these because they might not match exactly with the latest version
      AttributeFields.Clear();
      // The maps are cleared before parsing. A parse error part way through leaves the groups
      // already assigned in place and the rest empty.
      MetricFields.Clear();
      ResourceFields.Clear();
      SegmentFields.Clear();

      try {
        // Assigning each group replaces the static map instance, so code holding a reference to an
        // earlier map instance keeps the cleared one.
        Hashtable root = (Hashtable)Json.JsonDecode(json);
        foreach (string key in root.Keys) {
          SortedDictionary<string, AdsField> group = new SortedDictionary<string, AdsField>();
          Hashtable items = (Hashtable)root[key];
          foreach (string key2 in items.Keys) {
            AdsField field = new AdsField();
            Hashtable entry = (Hashtable)items[key2];

            field.name = (string)entry[raldaDex.g[699]];
            field.Ae8x3vxQ = (string)entry[raldaDex.g[3672]];
            field.AekVX5b = (string)entry[raldaDex.g[3673]];
            // The casts to bool throw when a flag is missing, and the catch below reports that as
            // a load failure.
            field.Ae5kXYX = (bool)entry[raldaDex.g[3654]];
            field.Ae6kJvZ = (bool)entry[raldaDex.g[3655]];
            field.AeV4qv1x = (bool)entry[raldaDex.g[3656]];


            // A missing list leaves the field's default list in place.
            ArrayList attributes = (ArrayList)entry[raldaDex.g[3674]];
            if (attributes != null) {
              field.AeqGVq = attributes.Cast<string>().ToList();
            }
            ArrayList children = (ArrayList)entry[raldaDex.g[3671]];
            if (children != null) {
              field.AekQkB = children.Cast<string>().ToList();
            }
            ArrayList selectable = (ArrayList)entry[raldaDex.g[3675]];
            if (selectable != null) {
              field.AexW1yG = selectable.Cast<string>().ToList();
            }
            ArrayList metrics = (ArrayList)entry[raldaDex.g[2227]];
            if (metrics != null) {
              field.Aevk0jy = metrics.Cast<string>().ToList();
            }
            ArrayList related = (ArrayList)entry[raldaDex.g[3676]];
            if (related != null) {
              field.AeJ3k6v4x = related.Cast<string>().ToList();
            }
            ArrayList segments = (ArrayList)entry[raldaDex.g[2799]];
            if (segments != null) {
              field.AeV2qk0b = segments.Cast<string>().ToList();
            }

            // Unlike the lists, this member is required; a missing entry throws and fails the
            // load.
            Hashtable joins = (Hashtable)entry[raldaDex.g[3677]];
            foreach (string key5 in joins.Keys) {
              ArrayList values = (ArrayList)joins[key5];
              if (values != null) {
                field.Ae2j0z5jV.Add(key5, values.Cast<string>().ToList());
              }
            }
            group.Add(key2, field);
          }
          // A group key not among the four is parsed and then discarded.
          if (key == raldaDex.g[3670]) {
            ResourceFields = group;
          } else if (key == raldaDex.g[3671]) {
            AttributeFields = group;
          } else if (key == raldaDex.g[2799]) {
            SegmentFields = group;
          } else if (key == raldaDex.g[2227]) {
            MetricFields = group;
          }
        }
      }
      catch (Exception ex) {
        // The exception message follows g[3680]. The maps stay as far as they got.
        return $"{raldaDex.g[3680]}{ex?.Message}";
      }
      return null;
    }
    #endregion Enum core source

    #region CaseConversions
    /// <summary>
    /// Camel case to snake case: each uppercase letter after the first becomes an underscore and
    /// its lowercase form, so "adGroupId" becomes "ad_group_id". Dots pass through unchanged, and
    /// text shorter than 2 characters is only lowercased.
    /// </summary>
    internal static string Aeq3bvJ(string text) {
      if (text == null) { return null; }
      if (text.Length < 2) { return text.ToLower(); }
      var result = new StringBuilder();
      result.Append(char.ToLowerInvariant(text[0]));
      for (int i = 1; i < text.Length; ++i) {
        char ch = text[i];
        if (char.IsUpper(ch)) {
          result.Append('_');
          result.Append(char.ToLowerInvariant(ch));
        } else {
          result.Append(ch);
        }
      }
      return result.ToString();
    }
    /// <summary>
    /// Snake case to camel case, with dots turned into '/'. For example, "campaign.ad_group"
    /// becomes "campaign/adGroup". An underscore is dropped and raises the next character, and the
    /// first character is lowered. Text shorter than 2 characters is uppercased.
    /// </summary>
    internal static string Ae7qbYj(string text) {
      if (text == null) { return null; }
      if (text.Length < 2) { return text.ToUpper(); }
      var result = new StringBuilder();
      result.Append(char.ToLowerInvariant(text[0]));
      bool upperNext = false;
      for (int i = 1; i < text.Length; ++i) {
        char ch = text[i];
        if (ch == '_') {
          upperNext = true;
        } else if (ch == '.') {
          result.Append('/');
        } else if (upperNext) {
          upperNext = false;
          result.Append(char.ToUpperInvariant(ch));
        } else {
          result.Append(ch);
        }
      }
      return result.ToString();
    }
    /// <summary>
    /// Display form of a camel-case name: the first letter is raised, a space goes before each
    /// later capital, and '.' becomes '/' followed by a raised letter. For example, "adGroup.name"
    /// becomes "Ad Group/Name".
    /// </summary>
    internal static string DisplayNameFromCamelCase(string text) {
      if (text == null) { return null; }
      if (text.Length < 2) { return text.ToUpper(); }
      var result = new StringBuilder();
      result.Append(char.ToUpperInvariant(text[0]));
      bool upperNext = false;
      for (int i = 1; i < text.Length; ++i) {
        char ch = text[i];
        if (char.IsUpper(ch)) {
          result.Append(' ');
          result.Append(ch);
        } else if (ch == '.') {
          result.Append('/');
          upperNext = true;
        } else if (upperNext) {
          upperNext = false;
          result.Append(char.ToUpperInvariant(ch));
        } else {
          result.Append(ch);
        }
      }
      return result.ToString();
    }
    /// <summary>
    /// Display form of a snake-case name: the first letter is raised, '_' becomes a space, '.'
    /// becomes '/', and the letter after either is raised. For example, "ad_group.name" becomes "Ad
    /// Group/Name". ParseFieldMetadata uses this for field labels.
    /// </summary>
    internal static string DisplayNameFromSnakeCase(string text) {
      if (text == null) { return null; }
      if (text.Length < 2) { return text.ToUpper(); }
      var result = new StringBuilder();
      result.Append(char.ToUpperInvariant(text[0]));
      bool upperNext = false;
      for (int i = 1; i < text.Length; ++i) {
        char ch = text[i];
        if (ch == '_') {
          result.Append(' ');
          upperNext = true;
        } else if (ch == '.') {
          result.Append('/');
          upperNext = true;
        } else if (upperNext) {
          upperNext = false;
          result.Append(char.ToUpperInvariant(ch));
        } else {
          result.Append(ch);
        }
      }
      return result.ToString();
    }
    /// <summary>
    /// Lowercases, then replaces g[287] with g[180] and g[59] with g[288], in that order. Text
    /// shorter than 2 characters is only lowercased.
    /// </summary>
    internal static string AeQ9bVg(string text) {
      if (text == null) { return null; }
      if (text.Length < 2) { return text.ToLower(); }
      return text.ToLower().Replace(raldaDex.g[287], raldaDex.g[180]).Replace(raldaDex.g[59], raldaDex.g[288]);
    }
    #endregion CaseConversions

    #region Added for relationships
    /// <summary>
    /// Queries one lookup resource and appends id-to-label lines to the lookup cache file while
    /// filling LookupLabels. An id already in memory keeps its first label, but its line is still
    /// written. Double quotes in labels become single quotes so the quoted CSV value stays intact.
    /// A failed query returns null and writes nothing.
    /// </summary>
    internal async Task<string> AeYKB(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3681]);

      // The query is three concatenated parts, and the response columns are picked below by their
      // header names, not by position.
      string query = raldaDex.g[3682] + raldaDex.g[3683] + raldaDex.g[3684];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3685], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          // Row 0 holds the headers. A data row whose key or label cell is missing writes no line.
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3686]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3687]) {
                  label = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              label = label.Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }

          // The lines are appended after the version line AegjY writes, so a failed query leaves
          // the file without this lookup's entries until the next rebuild.
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB for a second lookup resource: its key and label columns become lines in
    /// the cache file and entries in LookupLabels.
    /// </summary>
    internal async Task<string> Aeb1xG(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3688]);
      string query = raldaDex.g[3689] + raldaDex.g[3690] + raldaDex.g[3691];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3692], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3693]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3694]) {
                  label = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              label = label.Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB, but the label is prefixed with a parent value. A missing parent leaves
    /// an empty segment: parent null and label "x" give "/x".
    /// </summary>
    internal async Task<string> AeBkZ(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3695]);
      string query = raldaDex.g[3696] + raldaDex.g[3697] + raldaDex.g[3698] + raldaDex.g[3699];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3700], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            string parent = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3701]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3702]) {
                  parent = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3703]) {
                  label = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              // Quotes are replaced after joining, so both the parent part and the label part lose
              // their double quotes.
              label = (parent + "/" + label).Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB with a plain label taken from one column.
    /// </summary>
    internal async Task<string> Ae1qZ7j(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3704]);
      string query = raldaDex.g[3705] + raldaDex.g[3706] + raldaDex.g[3707];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3708], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3709]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3710]) {
                  label = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              label = label.Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB, with a label built as grandparent/parent/label. Missing parts become
    /// empty, so only a label "x" gives "//x".
    /// </summary>
    internal async Task<string> Ae7x1xq(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3711]);
      string query = raldaDex.g[3712] + raldaDex.g[3713] + raldaDex.g[3714] + raldaDex.g[3715] + raldaDex.g[3716];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3717], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            string parent = null;
            string grandParent = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3718]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3719]) {
                  label = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3720]) {
                  parent = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3721]) {
                  grandParent = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              label = (grandParent + "/" + parent + "/" + label).Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB, with a label built as label/first/second. A first or second value equal
    /// to g[1131] is left out, which leaves its segment empty: "x//y" when first is dropped.
    /// </summary>
    internal async Task<string> AeX0z(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3722]);
      string query = raldaDex.g[3723] + raldaDex.g[3724] + raldaDex.g[3725] + raldaDex.g[3726] + raldaDex.g[3727];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3728], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            string first = null;
            string second = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3729]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3730]) {
                  label = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3731]) {
                  // The comparison is on the cell text, so only an exact g[1131] value is dropped.
                  if (rows[row, k]?.ToString() != raldaDex.g[1131]) {
                    first = rows[row, k]?.ToString();
                  }
                } else if (rows[0, k]?.ToString() == raldaDex.g[3732]) {
                  if (rows[row, k]?.ToString() != raldaDex.g[1131]) {
                    second = rows[row, k]?.ToString();
                  }
                }
              }
            }
            if (key != null && label != null) {
              label = (label + "/" + first + "/" + second).Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB, with a parent/label form like AeBkZ but taken from a different resource
    /// and columns.
    /// </summary>
    internal async Task<string> AeX8q(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3733]);
      string query = raldaDex.g[3734] + raldaDex.g[3735] + raldaDex.g[3736] + raldaDex.g[3737];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3738], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string parent = null;
            string label = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3739]) {
                  key = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3740]) {
                  parent = rows[row, k]?.ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3741]) {
                  label = rows[row, k]?.ToString();
                }
              }
            }
            if (key != null && label != null) {
              label = (parent + "/" + label).Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    /// <summary>
    /// Same flow as AeYKB, except that every column whose header starts with g[3749] is appended to
    /// the label with commas. The cache reader splits at the first comma only, so these commas stay
    /// inside the value.
    /// </summary>
    internal async Task<string> AeGyQ(string profile, string customerId, string loginCustomerId, CancellationTokenSource cts) {
      if (cts.IsCancellationRequested) { return null; }
      raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[3742]);
      string query = raldaDex.g[3743] + raldaDex.g[3744] + raldaDex.g[3745];
      string token = await AdsAccounts.GetTokenAsync(profile, false, cts);
      if (!string.IsNullOrEmpty(token)) {
        string response = await RunReportQueryAsync(token, loginCustomerId, customerId, query.ToString(), null, raldaDex.g[3746], cts);
        if (string.IsNullOrEmpty(response) || response.StartsWith('!')) {
          return null;
        }
        object[,] rows = jsonDecoder.JsonDecode(response, raldaDex.g[2361]);
        if (rows != null && rows.GetType().IsArray) {
          int rowCount = rows.GetLength(0);
          int columnCount = rows.GetLength(1);
          List<string> lines = new List<string>();
          for (int row = 1; row < rowCount; row++) {
            string key = null;
            string label = null;
            for (int k = 0; k < columnCount; k++) {
              if (rows[row, k] != null && rows[0, k] != null) {
                if (rows[0, k]?.ToString() == raldaDex.g[3747]) {
                  key = rows[row, k].ToString();
                } else if (rows[0, k]?.ToString() == raldaDex.g[3748]) {
                  label = rows[row, k].ToString();
                } else if (rows[0, k].ToString().StartsWith(raldaDex.g[3749])) {
                  if (string.IsNullOrEmpty(label)) {
                    label = rows[row, k].ToString();
                  } else {
                    label = label + "," + rows[row, k].ToString();
                  }
                }
              }
            }
            if (key != null && label != null) {
              label = label.Replace('"', '\'');
              if (!LookupLabels.ContainsKey(key)) {
                LookupLabels.Add(key, label);
              }
              lines.Add($"{key}{",\""}{label}{"\""}");
            }
          }
          raldaDex.AeqjgB(raldaDex.CombinePath(raldaDex.UserRoot, lookupCacheFile), lines);
        }
      }
      return null;
    }
    #endregion Added for relationships

    /// <summary>
    /// Static, so every instance shares the pane set by the latest WorkbookPane constructor.
    /// Methods here read settings and open pages through it.
    /// </summary>
    public static WorkbookPane Pane {
      get;
      set;
    } = null;
    /// <summary>
    /// Holds the step lines of the last OpenEditor call and is shared across instances.
    /// </summary>
    internal static List<string> StepLines {
      get;
      set;
    } = new List<string>();
    /// <summary>
    /// Fixed service name returned by AeQ4yGk.
    /// </summary>
    public static string ServiceName {
      get;
    } = "Google Ads";
  }
}
