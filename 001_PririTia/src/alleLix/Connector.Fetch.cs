/*
 * Fetches tabular data from a paged web API and reshapes it into a DataFrame. GetSitesAsync builds
 * a single request and returns the first column of the reply. FetchAllPagesAsync (which stores its
 * table in requestStates) and the static Ae8w2q3g (which returns its table with a Status) share
 * one pipeline. It pages by rewriting the rowLimit/startRow tail of the JSON body until a page
 * holds fewer than 24500 rows, renames and value-maps headers, puts constant columns from AexX6kx
 * first, orders the rest by AekJq0v then Aevk0jy, and finally sorts and trims rows to Ae3vQXB.
 */
using MimeKit;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using static PririTia.aeCore;
namespace PririTia.alleLix
{
    partial class Connector
    {
        static internal void Aex7j6bg()
        {
        }

        /// <summary>
        /// Returns the values of the first column of the reply when that column carries one of two
        /// expected names; every other outcome, including cancellation, yields a new empty list
        /// rather than null.
        /// </summary>
        internal async Task<List<string>> GetSitesAsync(string account, bool resolveReference, CancellationTokenSource cts)
        {
            // Checked before any network work, so a cancelled token costs no request and still
            // returns an empty list.
            if (cts.IsCancellationRequested) return new List<string>();

            // build url
            if (resolveReference && account.Contains(g[190]))
            {
                // The account is resolved only when the caller asks for it and the text contains
                // the g[190] marker; the resolved value then still passes through the empty/'*'
                // default check below.
                account = await Pane.GetReferenceValueAsync(account, cts);
            }
            // An empty value, or one starting with '*', falls back to the default from SearchConsoleAccounts.
            if (String.IsNullOrEmpty(account) || account.StartsWith('*')) account = SearchConsoleAccounts.GetDefaultAccount();

            // The url is ApiBaseUrl, then g[4236], then g[4240], then optionally g[3931] with the
            // escaped Pane.Aej2vqX value.
            StringBuilder b = new StringBuilder();
            b.Append(ApiBaseUrl).Append(g[4236]);
            b.Append(g[4240]);
            // Pane.Aej2vqX is escaped with Uri.EscapeDataString, so characters such as spaces or
            // '&' become percent codes and cannot break the url.
            if (!String.IsNullOrEmpty(Pane.Aej2vqX)) {
                b.Append(g[3931]).Append(Uri.EscapeDataString(Pane.Aej2vqX));
            }

            // The same g[4236] segment used in the url is passed to AeQ3kYw as its first argument,
            // alongside the built url and the account chosen above.
            DataFrame  o = await this.AeQ3kYw(g[4236], b , account, cts);
            // A reply with no columns skips both name checks and falls through to the empty list.
            if (o.ColumnNames.Count > 0)
            {
                // Only column 0 is examined; a matching name further right is not found.
                if (o.ColumnNames[0] == g[4241]) return o.AekqZX[0];
                if (o.ColumnNames[0] == g[172]) return o.AekqZX[0];
            }
            return new List<string>();
        }

        /// <summary>
        /// Fetches every page for one request, merges them, reorders and renames columns, adds
        /// constant columns, then sorts and trims the rows. The finished table is stored in requestStates
        /// under Ae9b1zbV.
        /// </summary>
        private async Task FetchAllPagesAsync(String AeJV7z3j, String Aekw4j5q, StringBuilder Aevqz5w, StringBuilder AebzvV, int Ae9b1zbV, DataFrame AexX6kx, List<string> AekJq0v, List<string> Aevk0jy, bool AejKQb, List<string> AeVWkX, int Ae3vQXB, CancellationTokenSource cts)
        {
            // A cancelled token returns before anything is stored in requestStates, so no table
            // appears under Ae9b1zbV.
            if (cts.IsCancellationRequested) return;
            DataFrame result = new DataFrame();
            int nxt = 0;

            // One decoder instance serves every page of this request.
            JsonTableDecoder decoder = new JsonTableDecoder();
            // Aevqz5w acts as the loop flag as well as request text: it is cleared once a short
            // page arrives, which ends the loop.
            while (Aevqz5w.Length > 0)
            {
                DataFrame page = new DataFrame();
                // An empty value here returns before anything is stored in requestStates.
                if (String.IsNullOrEmpty(AeJV7z3j)) return;

                // Each page request waits for the rate limit first, so a long paged fetch is
                // spaced out rather than sent as a burst.
                await WaitForRateLimit();

                // The label sent with each request is g[4344], then the request id, a dash, and
                // the page counter, so request 7 sends pages tagged 7-0, 7-1 and so on.
                string response = await SendRequestAsync(
                        Aekw4j5q,
                        Aevqz5w.ToString(),
                        AeJV7z3j,
                        null,
                        "application/json",
                        AebzvV.ToString(),
                        false,
                        100,
                        g[4344] + Ae9b1zbV.ToString() + "-" + nxt.ToString(),
                        cts).ConfigureAwait(false);
                // Incremented right after the send, so the next page gets the next suffix whatever
                // the reply was.
                nxt++;

                // An empty reply ends the method without storing anything, even when earlier pages
                // had already been merged.
                if (String.IsNullOrEmpty(response)) return;
                 // A reply starting with '!' aborts only while no rows exist yet; after that it
                 // leaves page empty, and the empty page then ends the loop because 0 is below the
                 // 24500 threshold.
                 if (response.StartsWith('!') && result.RowCount == 0) return;
                if (!response.StartsWith('!'))
                {
                    object jsonObj = Json.JsonDecode(response);
                    // Only a JSON object is decoded into rows; any other JSON shape, or an
                    // exception while decoding, leaves page as an empty frame.
                    if (jsonObj.GetType() == typeof(Hashtable))
                    {
                        try
                        {
                            Hashtable jsonObjTable = (Hashtable)jsonObj;
                            object[,] resultJson = decoder.JsonDecode(response, g[924], String.Empty);
                            page = new DataFrame(resultJson, true);
                        }
                        catch { }
                    }
                }
                // The first non-empty page replaces the empty result and later pages are merged
                // into it, so result.RowCount is the running total used as startRow.
                if (result.RowCount == 0) result = page;
                else result.Aeqgv7z(page);

                // == start fix rowLimit to determine if there is another run ==
                if (page.RowCount < 24500) Aevqz5w.Clear();
                else
                {
                    // A page of 24500 rows or more means more may follow. The body is cut at
                    // "rowLimit" and rebuilt with rowLimit 25000 and startRow equal to the rows
                    // already held; for example, pages of 25000, 25000 and 3000 rows send startRow
                    // 25000, then 50000, then stop after the third page.
                    string jsonBody = AebzvV.ToString();
                    jsonBody = jsonBody.Substring(0, jsonBody.IndexOf("\"rowLimit\""));
                    jsonBody = jsonBody + "\"rowLimit\":25000,\"startRow\":" + result.RowCount.ToString() + g[220];
                    AebzvV = new StringBuilder(jsonBody);
                }
                // == end fix rowLimit to determine if there is another run ==
            }

            // headers is indexed by position, and the renaming below writes new names into it by
            // index.
            SortedDictionary<int, string> headers = result.ColumnNames;
            // Renaming and reshaping happen only when the reply has more columns than AekJq0v
            // names. Otherwise the merged table goes straight on to sorting with its raw headers.
            if (headers.Count > AekJq0v.Count)
            {
                for (int i = 0; i < AekJq0v.Count; i++)
                {
                    // Only positions whose header contains g[4345] are renamed; the i-th such
                    // header takes the i-th name in AekJq0v.
                    if (headers[i].Contains(g[4345]))
                    {
                        //rename
                        if (AekJq0v[i] == g[2273] & AejKQb)
                        {
                            // With mapping on, each value found as a key in CountryNames is
                            // replaced by its mapped text, and unknown values are kept as they
                            // are.
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                if (CountryNames.ContainsKey(col[r])) col[r] = CountryNames[col[r]];
                            }
                        }

                        // The checks use the non-short-circuit &, so both sides are evaluated; the
                        // outcome equals &&.
                        if (AekJq0v[i] == g[4306] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                if (SearchAppearanceNames.ContainsKey(col[r])) col[r] = SearchAppearanceNames[col[r]];
                            }
                        }

                        if (AekJq0v[i] == g[4275] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                // Ae5x5w2b1b is searched in order and the first item whose Key
                                // equals the cell wins, so duplicate keys later in the list never
                                // apply.
                                foreach (Item p in Ae5x5w2b1b)
                                {
                                    if (p.Key == col[r])
                                    {
                                        col[r] = p.Value;
                                        break;
                                    }
                                }
                            }
                        }

                        if (AekJq0v[i] == g[2437] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                foreach (Item p in Aek0y4gG)
                                {
                                    if (p.Key == col[r])
                                    {
                                        col[r] = p.Value;
                                        break;
                                    }
                                }
                            }
                        }
                        // The choice of mapping depends on AekJq0v[i], not the old header, so
                        // renaming after the value mapping gives the same result as renaming
                        // before it.
                        headers[i] = AekJq0v[i];
                    }
                }

                //add new columns
                DataFrame table = new DataFrame();
                // Constant columns must match the fetched row count, so nRows is taken before the
                // new table is built.
                int nRows = result.RowCount;
                int nCols = AexX6kx.ColumnNames.Count;
                for (int i = 0; i < nCols; i++)
                {
                    // Every AexX6kx column of type 1, 2 or 3 becomes a column of nRows copies of
                    // its first value, and other type codes are skipped. Each such column needs at
                    // least one value, since element 0 is read.
                    if (AexX6kx.ColumnTypeCodes[i] == 1)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        string s = AexX6kx.AekqZX[i][0];
                        List<string> d = new List<string>();
                        for (int j = 0; j < nRows; j++)
                        {
                            d.Add(s);
                        }
                        table.addColumn(d, t);
                    }
                    else if (AexX6kx.ColumnTypeCodes[i] == 2)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        double? s = AexX6kx.AeXqB5q[i][0];
                        List<double?> d = new List<double?>();
                        for (int j = 0; j < nRows; j++)
                        {
                            d.Add(s);
                        }
                        table.addColumn(d, t);
                    }
                    else if (AexX6kx.ColumnTypeCodes[i] == 3)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        DateTime? d = AexX6kx.AeKZgX[i][0];
                        List<DateTime?> l = new List<DateTime?>();
                        for (int j = 0; j < nRows; j++)
                        {
                            l.Add(d);
                        }
                        table.addColumn(l, t);
                    }
                }

                // typeD and colN describe the merged table and are used to copy each matching
                // column with its own type.
                SortedDictionary<int, int> typeD = result.ColumnTypeCodes;
                int colN = result.ColumnNames.Count;
                List<string> columns = new List<string>();
                // Output order after the constant columns is AekJq0v followed by Aevk0jy, whatever
                // order the reply used.
                columns.AddRange(AekJq0v);
                columns.AddRange(Aevk0jy);
                foreach (string d in columns)
                {
                    bool add = false;
                    for (int i = 0; i < colN; i++)
                    {
                        // Every header equal to the wanted name adds a column, so a name present
                        // twice in the reply is copied twice.
                        if (headers[i] == d)
                        {
                            add = true;
                            if (typeD[i] == 3)
                            {
                                table.addColumn(result.GetDateColumn(i), d);
                            }
                            else if (typeD[i] == 2)
                            {
                                table.addColumn(result.GetNumberColumn(i), d);
                            }
                            else if (typeD[i] == 1)
                            {
                                table.addColumn(result.GetTextColumn(i), d);
                            }
                            else
                            {
                                table.AddEmptyColumn(d);
                            }
                        }
                    }
                    // A requested name with no match still gets an empty column, so the output
                    // always has one column per requested name.
                    if (!add) table.AddEmptyColumn(d);
                }
                // Runs once all constant, copied and empty columns are in place.
                table.PadToLongestColumn();
                result = table;
            }

            //filters
            List<int> ai = new List<int>();
            // Maps a sort column index to the flag derived from its entry; ai keeps the order in
            // which the keys were listed.
            Dictionary<int, bool> sortFlags = new Dictionary<int, bool>();

            //break into pieces
            if (AeVWkX.Count == 0 && Ae3vQXB > 0)
            {
                // Without explicit sort entries but with a row limit, the table is sorted on the
                // single column named g[2523], with flag false.
                string sColN = g[2523];
                for (int j = 0; j < result.ColumnNames.Count(); j++)
                {
                    if (result.ColumnNames[j] == sColN)
                    {
                        ai.Add(j);
                        sortFlags.Add(j, false);
                        break;
                    }
                }
            }
            else
            {
                foreach (string d in AeVWkX)
                {
                    // The column name is the text after the first g[287]. When g[287] is absent
                    // IndexOf gives -1, so Substring(0) uses the whole entry as the name.
                    string sColN = d.Substring(d.IndexOf(g[287]) + 1);
                    for (int j = 0; j < result.ColumnNames.Count(); j++)
                    {
                        if (result.ColumnNames[j] == sColN)
                        {
                            ai.Add(j);
                            // An entry starting with g[4346] sets the flag for its column to true.
                            // Entries naming no existing column are dropped without error.
                            sortFlags.Add(j, d.StartsWith(g[4346]));
                            break;
                        }
                    }
                }
            }

            // When no sort column matched, the table is neither sorted nor trimmed, so Ae3vQXB has
            // no effect on its own.
            if (ai.Count > 0)
            {
                List<int> order = new List<int>();
                // Ae0j7bvb fills order with row indexes; an empty or null return means success,
                // and any other text leaves result unsorted and untrimmed.
                if (String.IsNullOrEmpty(Ae0j7bvb(null, result, ref order, 0, ai, sortFlags)))
                {
                    DataFrame sorted = new DataFrame();
                    int rowCount = result.RowCount;
                    int colCount = result.ColumnNames.Count;
                    for (int i = 0; i < colCount; i++)
                    {
                        int type = result.GetColumnType(i);
                        // A limit of 0 means keep every row. For example, Ae3vQXB 100 on 250 rows
                        // keeps the first 100 rows in sorted order, while 0 keeps all 250.
                        int limit = Ae3vQXB;
                        if (Ae3vQXB == 0) limit = rowCount;

                        if (type == 1)
                        {
                            List<string> src = result.GetTextColumn(i);
                            List<string> dst = new List<string>();
                            int k = 0;
                            // Rows are copied in the sequence given by order, and the copy stops
                            // at the limit or when order runs out, whichever comes first.
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else if (type == 2)
                        {
                            List<double?> src = result.GetNumberColumn(i);
                            List<double?> dst = new List<double?>();
                            int k = 0;
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else if (type == 3)
                        {
                            List<DateTime?> src = result.GetDateColumn(i);
                            List<DateTime?> dst = new List<DateTime?>();
                            int k = 0;
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else
                        {
                            // Columns whose type is not 1, 2 or 3 are rebuilt empty under their
                            // original label.
                            sorted.AddEmptyColumn(result.GetColumnLabel(i));
                        }
                    }
                    sorted.PadToLongestColumn();
                    result = sorted;
                }
            }

            // The method returns nothing, so requestStates under Ae9b1zbV is the only place the
            // finished table goes, and only when no early return fired.
            requestStates.TryAdd(Ae9b1zbV, result);
        }

        /// <summary>
        /// This is the static variant. It pages by url, keeps a status in Status, and maps header
        /// names through ae. Cancellation or any error returns whatever is in result.
        /// </summary>
        static async Task<DataFrame> Ae8w2q3g(Connector ae, int q, int n, string url, string Aejy6qv, string Aev9zgk, bool Ae5xz9xY, DataFrame AexX6kx, List<string> AekJq0v, 
            List<string> Aevk0jy, bool AejKQb, List<string> AeVWkX, int Ae3vQXB, CancellationTokenSource cts)
        {
            // Starts empty so the first page can replace it; on an error or cancellation the
            // partial table gathered so far is what is returned.
            DataFrame result = new DataFrame();
            try
            {
            // The loop keeps sending to the same url and moves through pages by rewriting the body
            // in Aev9zgk; setting url to null ends it.
            while (!String.IsNullOrEmpty(url))
            {
                // ConfigureAwait(false) means the code after this await may resume off the calling
                // context.
                var page = await AeJW8k(url, Aejy6qv, Aev9zgk, Ae5xz9xY, cts).ConfigureAwait(false);
                // The first page replaces the empty result. Later pages are merged, so
                // result.RowCount is the running total used for startRow.
                if (result.RowCount == 0) result = page;
                else result.Aeqgv7z(page);
                // A page with any status other than "OK" returns at once with that status,
                // skipping renaming, sorting and the header mapping.
                if (page.Status != "OK") {
                    result.Status = page.Status;
                    return result;
                }

                // The same 24500-row threshold as the instance path decides whether another page
                // is requested.
                if (page.RowCount < 24500)
                {
                    url = null; //if less than row limit then break the loop
                }
                else
                {
                    // == start fix rowLimit to keep extracting data ==
                    string jsonBody = Aev9zgk;
                    // The body is cut at "rowLimit" and given rowLimit 25000 and startRow equal to
                    // the rows merged so far, e.g. 25000 after one full page.
                    jsonBody = jsonBody.Substring(0, jsonBody.IndexOf("\"rowLimit\""));
                    jsonBody = jsonBody + "\"rowLimit\":25000,\"startRow\":" + result.RowCount.ToString() + g[220];
                    Aev9zgk = jsonBody;
                    // After each full page, g[189] followed by the running row count is passed to
                    // Ae5vj1jK.AeJ3y3jJ.
                    Ae5vj1jK.AeJ3y3jJ(g[189] + result.RowCount.ToString());
                    // Cancellation is checked only between full pages, so a short final page
                    // finishes the loop without this check.
                    if (cts.IsCancellationRequested)
                    {
                        result.Status = g[48];
                        return result;
                    }
                }
            }

            SortedDictionary<int, string> headers = result.ColumnNames;
            if (headers.Count > AekJq0v.Count)
            {
                for (int i = 0; i < AekJq0v.Count; i++)
                {
                    if (headers[i].Contains(g[4345]))
                    {
                        //rename
                        headers[i] = AekJq0v[i];

                        // Here the header is renamed before its values are mapped; the mapping
                        // choice still rests on AekJq0v[i], so the order has no effect on the
                        // result.
                        if (AekJq0v[i] == g[2273] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                if (CountryNames.ContainsKey(col[r])) col[r] = CountryNames[col[r]];
                            }
                        }

                        if (AekJq0v[i] == g[4306] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                if (SearchAppearanceNames.ContainsKey(col[r])) col[r] = SearchAppearanceNames[col[r]];
                            }
                        }

                        if (AekJq0v[i] == g[4275] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                foreach (Item p in Ae5x5w2b1b)
                                {
                                    if (p.Key == col[r])
                                    {
                                        col[r] = p.Value;
                                        break;
                                    }
                                }
                            }
                        }

                        if (AekJq0v[i] == g[2437] & AejKQb)
                        {
                            List<string> col = result.AekqZX[i];
                            for (int r = 0; r < result.RowCount; r++)
                            {
                                foreach (Item p in Aek0y4gG)
                                {
                                    if (p.Key == col[r])
                                    {
                                        col[r] = p.Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                //add new columns
                DataFrame table = new DataFrame();
                // Same constant-column step as the instance path: each type 1, 2 or 3 column of
                // AexX6kx is repeated for nRows rows, using its first value.
                int nRows = result.RowCount;
                int nCols = AexX6kx.ColumnNames.Count;
                for(int i = 0; i < nCols; i++)
                {
                    if (AexX6kx.ColumnTypeCodes[i] == 1)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        string s = AexX6kx.AekqZX[i][0];
                        List<string> d = new List<string>();
                        for (int j = 0; j < nRows; j++)
                        {
                            d.Add(s);
                        }
                        table.addColumn(d, t);
                    }
                    else if(AexX6kx.ColumnTypeCodes[i] == 2)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        double? s = AexX6kx.AeXqB5q[i][0];
                        List<double?> d = new List<double?>();
                        for (int j = 0; j < nRows; j++)
                        {
                            d.Add(s);
                        }
                        table.addColumn(d, t);
                    }
                    else if (AexX6kx.ColumnTypeCodes[i] == 3)
                    {
                        string t = AexX6kx.ColumnNames[i];
                        DateTime? d = AexX6kx.AeKZgX[i][0];
                        List<DateTime?> l = new List<DateTime?>();
                        for(int j = 0; j < nRows; j++)
                        {
                            l.Add(d);
                        }
                        table.addColumn(l, t);
                    }
                }

                SortedDictionary<int, int> typeD = result.ColumnTypeCodes;
                int colN = result.ColumnNames.Count;
                List<string> columns = new List<string>();
                columns.AddRange(AekJq0v);
                columns.AddRange(Aevk0jy);

                // Ae5xz9xY adds a derived 0/1 column g[4348], computed from column 0 and the first
                // value of the last column, before columns are copied.
                if (Ae5xz9xY)
                {
                    // The following else-if belongs to this Contains test, so the g[4349] check
                    // runs only when AekJq0v lacks g[4324].
                    if (AekJq0v.Contains(g[4324]))
                    {
                        int ii = 0;
                        // The reference value s is the first cell of the last column, and column 0
                        // (ii) is compared against it row by row.
                        if (result.ColumnNames[colN - 1] == g[4347])
                        {
                            string s = result.AekqZX[colN - 1][0];
                            List<double?> d = new List<double?>();
                            for (int ij = 0; ij < result.RowCount; ij++)
                            {
                                // An empty cell gives null, a cell ordering before s under
                                // culture-sensitive String.Compare gives 0, and anything else
                                // gives 1; with s "m", "a" gives 0 and "z" gives 1.
                                if (String.IsNullOrEmpty(result.AekqZX[ii][ij]) ) {
                                    d.Add(null);
                                }
                                else if (String.Compare(result.AekqZX[ii][ij], s) < 0)
                                {
                                    d.Add(0);
                                }
                                else
                                {
                                    d.Add(1);
                                }
                            }
                            // The column is added to result and its name to columns, so the copy
                            // loop below looks for it like any requested name.
                            result.addColumn(d, g[4348]);
                            columns.Add(g[4348]);
                        }
                    }
                    else if (result.ColumnNames[colN - 1] == g[4349])
                    {
                        int ii = 0;
                        string s = result.AekqZX[colN - 1][0];
                        List<double?> d = new List<double?>();
                        for (int ij = 0; ij < result.RowCount; ij++)
                        {
                            if (String.IsNullOrEmpty(result.AekqZX[ii][ij]))
                            {
                                d.Add(null);
                            }
                            else if (String.Compare(result.AekqZX[ii][ij], s) < 0)
                            {
                                d.Add(0);
                            }
                            else
                            {
                                d.Add(1);
                            }
                        }
                        result.addColumn(d, g[4348]);
                        columns.Add(g[4348]);
                    }
                }
                
                
                // This loop runs to headers.Count rather than a count fixed earlier; otherwise it
                // matches names as the instance path does.
                foreach (String d in columns)
                {
                
                    bool add = false;
                    for (int i = 0; i < headers.Count; i++)
                    {
                        if (headers[i] == d)
                        {
                            add = true;
                            if (typeD[i] == 3)
                            {
                                table.addColumn(result.GetDateColumn(i), d);
                            }
                            else if (typeD[i] == 2)
                            {
                                table.addColumn(result.GetNumberColumn(i), d);
                            }
                            else if (typeD[i] == 1)
                            {
                                table.addColumn(result.GetTextColumn(i), d);
                            }
                            else
                            {
                                table.AddEmptyColumn(d);
                            }
                        }
                    }
                    if (!add) table.AddEmptyColumn(d);
                }
                table.PadToLongestColumn();
                // The rebuilt table is a new frame, so the status from the merged pages is copied
                // onto it.
                table.Status = result.Status;
                result = table;
            }
            
            //filters
            List<int> ai = new List<int>();
            Dictionary<int, bool> sortFlags = new Dictionary<int, bool>();

            //break into pieces
            if (AeVWkX.Count == 0 && Ae3vQXB > 0)
            {
                // Same default as the instance path: with no sort entries and a positive limit,
                // the sort is on column g[2523] with flag false.
                string sColN = g[2523];
                for (int j = 0; j < result.ColumnNames.Count(); j++)
                {
                    if (result.ColumnNames[j] == sColN)
                    {
                        ai.Add(j);
                        sortFlags.Add(j, false);
                        break;
                    }
                }
            }
            else
            {
                foreach (string d in AeVWkX)
                {

                    // As above, the name is the text after the first g[287], or the whole entry
                    // when g[287] is absent.
                    string sColN = d.Substring(d.IndexOf(g[287]) + 1);
                    for (int j = 0; j < result.ColumnNames.Count(); j++)
                    {
                        if (result.ColumnNames[j] == sColN)
                        {
                            ai.Add(j);
                            sortFlags.Add(j, d.StartsWith(g[4346]));
                            break;
                        }
                    }
                }
            }

            if (ai.Count > 0)
            {
                List<int> order = new List<int>();
                // Sorting and trimming happen only when Ae0j7bvb reports success with an empty or
                // null string.
                if (String.IsNullOrEmpty(Ae0j7bvb(null, result, ref order, 0, ai, sortFlags)))
                {
                    DataFrame sorted = new DataFrame();
                    int rowCount = result.RowCount;
                    int colCount = result.ColumnNames.Count();
                    for (int i = 0; i < colCount; i++)
                    {
                        int type = result.GetColumnType(i);
                        int limit = Ae3vQXB;
                        // The limit is clamped to the row count, so 250 rows with Ae3vQXB 1000
                        // keeps 250.
                        if (Ae3vQXB == 0 || rowCount < Ae3vQXB) limit = rowCount;

                        if (type == 1)
                        {
                            List<string> src = result.GetTextColumn(i);
                            List<string> dst = new List<string>();
                            int k = 0;
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else if (type == 2)
                        {
                            List<double?> src = result.GetNumberColumn(i);
                            List<double?> dst = new List<double?>();
                            int k = 0;
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else if (type == 3)
                        {
                            List<DateTime?> src = result.GetDateColumn(i);
                            List<DateTime?> dst = new List<DateTime?>();
                            int k = 0;
                            foreach (int r in order)
                            {
                                if (k >= limit) break;
                                dst.Add(src[r]);
                                k++;
                            }
                            sorted.addColumn(dst, result.GetColumnLabel(i));
                        }
                        else if (result.ColumnNames[i] == g[2523] || result.ColumnNames[i] == g[4350] || result.ColumnNames[i] == g[4351] || result.ColumnNames[i] == g[922])
                        {
                            // Untyped columns with one of these four names become number columns
                            // holding limit nulls, so they keep the trimmed length instead of
                            // being empty.
                            List<double?> empty = new List<double?>(new double?[limit]);
                            sorted.addColumn(empty, result.GetColumnLabel(i));
                        }
                        else
                        {
                            sorted.AddEmptyColumn(result.GetColumnLabel(i));
                        }
                    }
                    sorted.PadToLongestColumn();
                    // The status is carried over again, because the sorted table is another new
                    // frame.
                    sorted.Status = result.Status;
                    result = sorted;
                }
			}

                // With mapping on, column names are translated through ae's two lists after
                // sorting, so this step sees the final headers.
                if (AejKQb) {
                    //replace with mapping
                    List<int> nn = new List<int>();
                    // Keys are copied first so names can be reassigned without enumerating the
                    // dictionary being changed.
                    foreach (int i in result.ColumnNames.Keys) {
                        nn.Add(i);
                    }
                    foreach (int j in nn) {
                        try {
                            bool mapped = false;
                            // An exact match in ae.AeJgG3q takes priority; the first matching item
                            // wins and the suffix list is then skipped.
                            foreach (Item s in ae.AeJgG3q) {
                                if (result.ColumnNames[j] == s.Key) {
                                    result.ColumnNames[j] = s.Value;
                                    mapped = true;
                                    break;
                                }
                            }
                            if (!mapped) {
                                // Without an exact match, the first item in ae.AeXGvq whose key
                                // ends the name is applied; a null name is treated as empty.
                                foreach (Item s in ae.AeXGvq) {

                                    string name = result.ColumnNames[j] ?? string.Empty;
                                    if (name.EndsWith(s.Key)) {
                                        // Replace swaps every occurrence of the key in the name,
                                        // not only the trailing one; an exception for one column
                                        // is swallowed and the loop goes on to the next.
                                        result.ColumnNames[j] = name.Replace(s.Key, s.Value);
                                        break;
                                    }
                                }
                            }
                        } catch (Exception) {
                        }
                    }
                }

                // Reaching here without a status means every page succeeded, so the table is
                // marked "OK".
                if (String.IsNullOrEmpty(result.Status)) result.Status = "OK";
            }
            catch (OperationCanceledException)
            {
                // A cancellation thrown while awaiting a page sets the same g[48] status as the
                // check between pages; any other exception leaves the status as it was.
                result.Status = g[48];
            }
            catch { }

            // The frame is returned in every case: fully processed, partial with a page status, or
            // partial after cancellation or an error.
            return result;
        }
    }
}
