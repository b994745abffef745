using System;
using System.Net.Http;
using System.Net.Mail;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using ExcelDna.Integration;
using System.Security.Cryptography;
using System.Linq;
using Microsoft.Win32;


namespace PririTia.cyraRa
{
    internal partial class Connector
    {
        internal static Connector Current;

       //connector parameters which are read from connector settings file
        internal List<string> ArgumentLines = new List<string>();  //connector parameter list.  applicable if end of the parameter name is not "_label","_required","_desc" or "_options". It is used in functions to retrieve the parameters from the k object


        private StringBuilder AppendSettingValue(StringBuilder q,string key) 
        {  //appends AEF strings in dictionary, k, in index of key to q, if it exists; only string and List<string> implemented for now.  For formulas column
            if (Pane.StepSettings.ContainsKey(key))
            {  
                if (Pane.StepSettings[key].GetType() == typeof(string))
                {   //k[key] is a string and can be appended to q
                    q.Append((string)Pane.StepSettings[key]);
                }
                else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    q.Append(((List<string>)Pane.StepSettings[key])[0]);   //use key value of first element only in parameter array
                }
            }
            return q;
        }
        private StringBuilder Aexq9k7y(StringBuilder q, string p)
        {
            // The first extra parameter is preceded by "^" and every later one by ",", e.g. ""
            // then "^a=1" then "^a=1,b=2".
            string hExtraParamsVariablesDelimiterString = "^";
            if (q.ToString().Contains(hExtraParamsVariablesDelimiterString))
            {
                hExtraParamsVariablesDelimiterString = ",";
            }
            q.Append(hExtraParamsVariablesDelimiterString).Append(p);
            return q;
        }
        private StringBuilder AppendExtraParameter(StringBuilder q, string key)
        {   //append name value pair; for extraparameter column
            string hExtraParamsVariablesDelimiterString = "^";
            if (q.ToString().Contains(hExtraParamsVariablesDelimiterString))
            {
                hExtraParamsVariablesDelimiterString = ",";
            }

            if (Pane.StepSettings.ContainsKey(key))
            {
                if (Pane.StepSettings[key].GetType() == typeof(string))
                {   //k[key] is a string and can be appended to q
                    q.Append(hExtraParamsVariablesDelimiterString).Append(key);
                    q.Append("=").Append((string)Pane.StepSettings[key]);
                }
                else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    q.Append(hExtraParamsVariablesDelimiterString).Append(key);
                    q.Append("=").Append(((List<string>)Pane.StepSettings[key])[0]);   //use key value of first element only in parameter array
                }
            }
            return q;
        }

        private List<StringBuilder> AppendToEach(List<StringBuilder> q, string p)
        {   //appends AEF string p to each item of q
            foreach (StringBuilder x in q)
            {
                x.Append(p);
            }
            return q;
        }
        private List<StringBuilder> AppendSettingValueToEach(List<StringBuilder> q, string key)
        {   //appends AEF strings in dictionary, k, in index of key to each item of q, if it exists; string and List<string> implemented
            // Only this variant checks for a null value; the others would throw on GetType of a
            // null entry.
            if ((Pane.StepSettings.ContainsKey(key)) && (Pane.StepSettings[key] != null))
            {
                if (Pane.StepSettings[key].GetType() == typeof(string))
                {   //k[key] is a string and can be appended to each item of q
                    for (int i = 0; i < q.Count; i++) { q[i].Append((string)Pane.StepSettings[key]); }
                    return q;
                }
                else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    List<string> k = (List<string>)Pane.StepSettings[key];
                    if (k.Count == 1)
                    {   //k[key] list has only one item; use it for all items of q
                        for (int i = 0; i < q.Count; i++)
                        {
                            q[i].Append(k[0]);
                        }
                        return q;
                    }
                    else if (q.Count == 1)
                    {   //q has 1 item and now will have same number of items as k[key].  copy 1st item for each
                        List<StringBuilder> s = new List<StringBuilder>();
                        for (int i = 0; i < k.Count; i++)
                        {
                            StringBuilder k1 = new StringBuilder();
                            k1.Append(q[0]);
                            k1.Append(k[i]);
                            s.Add(k1);
                        }
                        return s;
                    }
                    else
                    {   //q and k parameter items are parallel lists of the same length
                        // With several builders and several values, they pair by index; extra
                        // values past q.Count are dropped and extra builders get nothing.
                        for (int i = 0; i < k.Count; i++)
                        {
                            if (i < q.Count) { q[i].Append(k[i]); } //unecessary check but leave anyways
                        }
                        return q;
                    }
                }
            }
            return q;   //nothing was changed
        }

        private List<StringBuilder> AeJj0bj(List<StringBuilder> q, string p)
        {   //appends AEF string p to each item of q, second param q is List
            for (int i = 0; i < q.Count; i++)
            {
                string hExtraParamsVariablesDelimiterString = "^";
                if (q[i].ToString().Contains(hExtraParamsVariablesDelimiterString))
                {
                    hExtraParamsVariablesDelimiterString = ",";
                }
                q[i].Append(hExtraParamsVariablesDelimiterString).Append(p);
            }
            return q;
        }

        private List<StringBuilder> AeQ0bG3x(List<StringBuilder> q, string key)
        {
            //---------------------------------NVP FOR EXTRAPARAMS
            if (Pane.StepSettings.ContainsKey(key))
            {
                if (Pane.StepSettings[key].GetType() == typeof(string))
                {   //k[key] is a string and can be appended to q
                    for (int i = 0; i < q.Count; i++)
                    {
                        string hExtraParamsVariablesDelimiterString = "^";
                        if (q[i].ToString().Contains(hExtraParamsVariablesDelimiterString))
                        {
                            hExtraParamsVariablesDelimiterString = ",";
                        }
                        q[i].Append(hExtraParamsVariablesDelimiterString).Append(key);
                        q[i].Append("=").Append((string)Pane.StepSettings[key]);
                    }
                    return q;
                }
                else if (Pane.StepSettings[key].GetType() == typeof(List<string>) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    List<string> k = (List<string>)Pane.StepSettings[key];
                    if (k.Count == 1)
                    {   //k[key] list has only one item; use it for all items of q
                        for (int i = 0; i < q.Count; i++)
                        {
                            string hExtraParamsVariablesDelimiterString = "^";
                            if (q[i].ToString().Contains(hExtraParamsVariablesDelimiterString))
                            {
                                hExtraParamsVariablesDelimiterString = ",";
                            }
                            q[i].Append(hExtraParamsVariablesDelimiterString).Append(key);
                            q[i].Append("=").Append(k[0]);
                        }
                        return q;
                    }
                    else if (q.Count == 1)
                    {   //q has 1 item and now will have same number of items as k[key].  copy 1st item for each
                        List<StringBuilder> s = new List<StringBuilder>();
                        for (int i = 0; i < k.Count; i++)
                        {
                            string hExtraParamsVariablesDelimiterString = "^";
                            if (q[0].ToString().Contains(hExtraParamsVariablesDelimiterString))
                            {
                                hExtraParamsVariablesDelimiterString = ",";
                            }

                            StringBuilder k1 = new StringBuilder();
                            k1.Append(q[0]);
                            k1.Append(hExtraParamsVariablesDelimiterString).Append(key);
                            k1.Append("=").Append(k[i]);
                            s.Add(k1);
                        }
                        return s;
                    }
                    else
                    {   //q and k parameter items are parallel lists of the same length
                        for (int i = 0; i < k.Count; i++)
                        {
                            if (i < q.Count) {
                                string hExtraParamsVariablesDelimiterString = "^";
                                if (q[i].ToString().Contains(hExtraParamsVariablesDelimiterString))
                                {
                                    hExtraParamsVariablesDelimiterString = ",";
                                }
                                q[i].Append(hExtraParamsVariablesDelimiterString).Append(key);
                                q[i].Append("=").Append(k[i]);
                            } //unecessary check but leave anyways, i.e. for extraparams key=value NVP
                        }
                        return q;
                    }
                }
            }
            return q;   //nothing was changed
        }
        private StringBuilder AexGJ9x(StringBuilder AebJvZ,string key) 
        {
            if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType()==typeof(string))
            {
                string s = (string)Pane.StepSettings[key];  //either true or false
                // Only the exact lowercase text true or false is written, as an unquoted JSON
                // boolean; any other value omits the key.
                if ((s == "true") || (s == "false"))
                {
                    if (AebJvZ.Length > 0) { AebJvZ.Append(','); }
                    AebJvZ.Append("\"").Append(key).Append("\"").Append(":").Append(s);
                }
            } else if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(List<string>))
            {
                // The list is read at index 0 without a count check, so an empty list throws.
                string s = ((List<string>)Pane.StepSettings[key])[0];  //either true or false
                if ((s == "true") || (s == "false"))
                {
                    if (AebJvZ.Length > 0) { AebJvZ.Append(','); }
                    AebJvZ.Append("\"").Append(key).Append("\"").Append(":").Append(s);
                }
            }
            return AebJvZ;
        }
        private StringBuilder Ae2kjYg(StringBuilder AebJvZ, string key)
        {   //no array check; use for strings that are not array
            if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(string))
            {
                if (AebJvZ.Length > 0) { AebJvZ.Append(","); }
                // Values are inserted without JSON escaping, so quotes or backslashes in the value
                // change the produced JSON.
                AebJvZ.Append("\"").Append(key).Append("\"").Append(":\"").Append((string)Pane.StepSettings[key]).Append("\"");
            }
            else if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(List<string>))
            {
                string s = ((List<string>)Pane.StepSettings[key])[0];  //use first element only
                if (AebJvZ.Length > 0) { AebJvZ.Append(","); }
                AebJvZ.Append("\"").Append(key).Append("\"").Append(":\"").Append(s).Append("\"");
            }
            return AebJvZ;
        }
        private StringBuilder AejZXz(StringBuilder AebJvZ, string key)
        {   //appends the AEF list of strings to the string of name of key if exists in numbered array
            return AejZXz(AebJvZ, key, key);
        }
        private StringBuilder AejZXz(StringBuilder AebJvZ, string key, string name)
        {   //appends the AEF list of strings to the string of name of key if exists in numbered array
            if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(List<string>))
            {
                List<string> k = (List<string>)Pane.StepSettings[key];

                StringBuilder items = new StringBuilder();
                foreach (string s in k)  //create a list for the Json array
                {
                    if (items.Length > 0 && !string.IsNullOrEmpty(s)) { items.Append(','); }
                    // Empty entries are skipped with no separating comma, so ["a","","b"] produces
                    // ["a","b"].
                    if (!string.IsNullOrEmpty(s))
                    {
                        items.Append("\"").Append(s).Append("\"");
                    }
                }
                if (AebJvZ.Length > 0) { AebJvZ.Append(","); }
                // The name argument only controls whether a key label is written; the label
                // written is always key.
                if (!string.IsNullOrEmpty(name))
                {
                    AebJvZ.Append("\"").Append(key).Append("\"").Append(":");
                }
                AebJvZ.Append("[").Append(items).Append("]");
            }
            else if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == typeof(string))
            {   //create a list with one element for the Json array
                if (AebJvZ.Length > 0) { AebJvZ.Append(","); }
                if (!string.IsNullOrEmpty(name))
                {
                    AebJvZ.Append("\"").Append(key).Append("\"").Append(":");
                }
                AebJvZ.Append("[\"").Append((string)Pane.StepSettings[key]).Append("\"]");
            }
            return AebJvZ;
        }



        internal string ApiBaseUrl = "https://www.googleapis.com/storage/v1/b/test-unt-dt-7/o"; //define the api base url


        //connector specific variables
        private DateTime LastRequestTime = DateTime.Now;
        //Json helper
        private JsonTableDecoder AeVJJv = new JsonTableDecoder();

        private ConcurrentDictionary<int, DataFrame> requestStates = new ConcurrentDictionary<int, DataFrame>();


        private string EmailsUrl = "https://api.cc.email/v3/emails"; //define the api base url
        private string SummaryReportsUrl = "https://api.cc.email/v3/emails/summary_reports/";
        private DataFrame AeX3vQ5j = new DataFrame();


        //---------------------------------------------------------------------------------------

        public Connector()
        {
        }
        public Connector(WorkbookPane pane)
        {  //here we created a new Connector object, this is the first function called
            // The most recently constructed instance becomes the shared static one used by other
            // classes.
            Current = this;  //point this Connector class to the created connector instance.  

            Pane = pane;

            //check for input files
            string[] inputNames = { };
            string fileSuffix = "_file";
            string fileTimeSuffix = "_file_time";
            // inputNames is empty, so this refresh loop never runs.
            foreach (string s in inputNames) {  // from xls file
                var sFile = raldaDex.CombinePath(raldaDex.AejzBq, s + fileSuffix);
                if (raldaDex.Aek9jKg(sFile))  //nulls and empty string returns false
                {   //file exists, test if time was set
                    var sTime = raldaDex.CombinePath(raldaDex.UserRoot, s + fileTimeSuffix);
                    var v = raldaDex.Aek9jKg(sTime);
                    if (v) {
                        var dFile = raldaDex.Ae7j9zzb(sFile);
                        var dTime = raldaDex.Ae7j9zzb(sTime);
                        // A file newer than its recorded time forces a re-import and a new
                        // timestamp.
                        if (dFile > dTime) { v = false; }
                    }
                    if (!v) {   // update the file from excel file and set time
                        raldaDex.Ae0kgWk(sFile, sTime);
                        raldaDex.AeJZ0zW(sTime, DateTime.Now);
                    }
                } else
                {   //file does not exist, log error
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2669] + s);
                }
            }
        }

        //-----------------------------------------------------------------------------------------

        //public helper methods that can be called by other classes through the Current instance

        public string AexJjx()
        {
            return Aej3gq3q;
        }
        public string AeQ4yGk()
        {
            return ServiceName;
        }
        public NameValueCollection AeJqVJ()
        {
            return Aeq0gzv;
        }


        //-----------------------------------------------------------------------------------------
       


        /// THE MAIN REQUEST FUNCTION; THIS IS THE MAIN SWITCH CASE FOR AEF   

        private bool AeXk8v8y { get; set; }  //parameter for throttling

        public async Task<object> RunFunction(string AeVY0kJ, string AeV9jgZ, System.Threading.CancellationTokenSource cts)
        {  //the Aef function name is the first function parameter, the secnd is always a json string with the AEF function arguments (not parameter list)
            // Returns null immediately when cancellation was already requested, before any
            // throttling or API call.
            if (cts.IsCancellationRequested)
            {   //for some reason your function was called even after clicking cancel; exit
                return null;
            }

            //start implementing throttling for API limit
            ConstantContactAccounts.AeB7jkk();
            AeXk8v8y = true;
            object o = null;
            if (AeVY0kJ == "getAccount")
            {   //parameter list: 0
                o = await AeQ0q5g5k(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getCampaignsStatuses")
            {   //parameter list: 0
                o = await GetCampaignsStatusesAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == raldaDex.g[2695])
            {   //parameter list: 20
                o = await GetCampaignStatusDetailsAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getCampaigns")
            {   //parameter list: 20
                o = await GetCampaignsAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getContactLists")
            {   //parameter list: 20
                o = await GetContactListsAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getExclusions")
            {   //parameter list: 20
                o = await Aeb0zY(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getMessages")
            {   //parameter list: 24
                o = await AeQ5q3gv(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getOpen")
            {   //parameter list: 26
                o = await AeYZj(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getOptOut")
            {   //parameter list: 26
                o = await AeY6zX(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getSend")
            {   //parameter list: 26
                o = await AeV9jq(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getSendFailure")
            {   //parameter list: 26
                o = await GetSendFailureAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getSpamComplaint")
            {   //parameter list: 26
                o = await AeYzk(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getActivitySummaries")
            {   //parameter list: 9
                o = await GetActivitySummariesAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getBlocks")
            {   //parameter list: 20
                o = await GetBlocksAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getBounce")
            {   //parameter list: 26
                o = await GetBounceAsync(AeV9jgZ, cts);
            }
            else if (AeVY0kJ == "getClicks")
            {   //parameter list: 26
                o = await GetClicksAsync(AeV9jgZ, cts);
            }

            return o;
        }






        //-----------------------------------------------------------------------------------------

        public static string Aej3gq3q
        {   //used to find and replace namespaces in AeE9y object Q0err and queryF placeholders
            get
            {
                // The namespace with dots removed, e.g. "PririTia.cyraRa"
                // gives "PririTiacyraRa".
                return typeof(Connector).Namespace.Replace(".", string.Empty); //automatically use the connector namespace which is same as prefix
            }
        }


        public static NameValueCollection Aeq0gzv
        {
            get
            {
                return new NameValueCollection
                {
                    {raldaDex.g[2084], "ᴁ" + raldaDex.g[2709]},
                    {raldaDex.g[2710], raldaDex.g[2711]},
                    {raldaDex.g[2712], raldaDex.g[2713]},
                    {raldaDex.g[2159], raldaDex.g[2714]},
                    {raldaDex.g[2715], raldaDex.g[2716]},
                    {raldaDex.g[2717], raldaDex.g[2718]},
                    {raldaDex.g[2719], "ᴁ" + raldaDex.g[2084]},
                    {raldaDex.g[2720], raldaDex.g[2721]},
                    {raldaDex.g[2722], raldaDex.g[2723]},
                    {raldaDex.g[2724], raldaDex.g[2725]},
                    {raldaDex.g[2726], raldaDex.g[2727]},
                    {raldaDex.g[2728], raldaDex.g[2729]},
                    {raldaDex.g[2730], raldaDex.g[2731]}
                };
            }
        }


        internal async Task<DataFrame> AeQ7vB1b(string AeJV7z3j, System.Threading.CancellationTokenSource cts)
        {
            DataFrame q = new DataFrame();
            try
            {
                await WaitForRateLimit();  //throttling for API limits

                string url = EmailsUrl + "/account";
                string response = await raldaDex.SendRequestAsync("GET", url, AeJV7z3j, null, "application/json", null, false, 100, "Error: ", cts).ConfigureAwait(false);
                // An empty reply gives an empty table rather than an error; replies starting with
                // "!" are errors from the request helper.
                if (string.IsNullOrEmpty(response)) { return q; } else if (response.StartsWith("!")) { return raldaDex.ErrorFrame(raldaDex.g[2736] + response); }
                
                object[,] qr = AeVJJv.JsonDecode(response, raldaDex.g[325]);
                q = new DataFrame(qr, true);
            }
            catch (Exception ex)
            {
                return raldaDex.ErrorFrame(raldaDex.g[2737] + ex?.Message);
            }
            return q;
        }


        internal async Task<DataFrame> AekK6yJ(string AeJV7z3j, string Aekq2xj, string Aex2wq9w, System.Threading.CancellationTokenSource cts)
        {
            DataFrame q = new DataFrame();
            StringBuilder url = new StringBuilder();
            url.Append(EmailsUrl);
            url.Append("/email/reports/campaigns/status");
            if (!(string.IsNullOrEmpty(Aekq2xj)))
            {
                // campaign_ids opens the query string, so include_details is only a valid query
                // when an id list was given; otherwise "&" follows the path directly.
                url.Append("?campaign_ids=" + Aekq2xj);
            }
            if (!(string.IsNullOrEmpty(Aex2wq9w)))
            {
                url.Append("&include_details=" + Aex2wq9w);
            }
            try
            {
                while (url.Length > 0)
                {
                    await WaitForRateLimit();  //throttling for API limits
                    string response = await raldaDex.SendRequestAsync("GET", url.ToString(), AeJV7z3j, null, "application/json", null, false, 100, "Error: ", cts).ConfigureAwait(false);
                    // A rate-limit reply waits 275 ms and retries the same url, because url is not
                    // cleared before continue; there is no retry cap.
                    if (string.IsNullOrEmpty(response)) { return q; } else if (response.StartsWith("!" + "too many re")) { await Task.Delay(275); continue; } 
                    else if (response.StartsWith("!")) { return raldaDex.ErrorFrame("Error: " + response); }

                    DataFrame x = new DataFrame(AeVJJv.JsonDecode(response, raldaDex.g[2744]), true);
                    // The first page becomes the accumulator; later pages are appended to it with
                    // Aeqgv7z.
                    if (q.RowCount == 0) { q = x; } else { q.Aeqgv7z(x); }

                    // The response is parsed a second time just to read the next-page link;
                    // clearing url first makes a missing link end the loop.
                    using (JsonDocument d = JsonDocument.Parse(response))
                    {   //exit loop when "next" url doesn't exist
                        JsonElement r = d.RootElement;
                        string requested = url.ToString();
                        url.Clear();
                            if ((r.ValueKind != JsonValueKind.Null) && (r.TryGetProperty("_links", out JsonElement ur) && (ur.ValueKind != JsonValueKind.Null) && ur.TryGetProperty("next", out JsonElement un) && (un.ValueKind != JsonValueKind.Null) && un.TryGetProperty(raldaDex.g[2584], out JsonElement uh)))
                            {   //there is another page to retrieve
                                // The next link is resolved against the url just requested, so a
                                // path from the host root keeps the service's host.
                                url = new StringBuilder(new Uri(new Uri(requested), uh.ToString()).AbsoluteUri);
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                return raldaDex.ErrorFrame("Error: " + ex?.Message);
            }
            return q;
        }

        internal async Task<DataFrame> AeJXJB(string AeJV7z3j, string Aekq2xj, string Aex2wq9w, System.Threading.CancellationTokenSource cts)
        {
            DataFrame q = new DataFrame();
            StringBuilder url = new StringBuilder();
            url.Append(EmailsUrl);
            url.Append("/campaigns");
            try
            {
                while (url.Length > 0)
                {
                    await WaitForRateLimit();  //throttling for API limits
                    string response = await raldaDex.SendRequestAsync("GET", url.ToString(), AeJV7z3j, null, "application/json", null, false, 100, "Error: ", cts).ConfigureAwait(false);
                    // Same rate-limit handling as the status report: wait 275 ms and repeat the
                    // unchanged page request.
                    if (string.IsNullOrEmpty(response)) { return q; } else if (response.StartsWith("!" + "too many re")) { await Task.Delay(275); continue; } 
                    else if (response.StartsWith("!"))  { return raldaDex.ErrorFrame("Error: " + response); }

                    DataFrame x = new DataFrame(AeVJJv.JsonDecode(response, raldaDex.g[2750]), true);
                    //1. find the column number of "metrics"
                    int metricColumnNbr = -1;
                    for (int g = 0; g < x.ColumnNames.Count; g++)
                    {
                        if (x.ColumnNames[g] == "metrics") { metricColumnNbr = g; break; }
                    }
                    bool processNextPage = true;
                    try
                    {
                        // Date filtering applies only when the start parameter parses as a date;
                        // otherwise every row of every page is kept.
                        if (DateTime.TryParse(Aekq2xj, out DateTime startDate))
                        {   //the parameter has valid date format; filter all rows by this date since json is newest first
                            // A missing or unparsable end date defaults to tomorrow, so campaigns
                            // dated today still pass.
                            if (!(DateTime.TryParse(Aex2wq9w, out DateTime endDate)))
                            { endDate = DateTime.Today.AddDays(1); }
                            //2. loop through all rows of this x record object, deleting rows outside of date ranges; 
                            if (metricColumnNbr > -1)
                            {
                                // Rows are walked backwards so RemoveAt does not shift indexes not
                                // yet visited.
                                for (int r = x.RowCount - 1; r >= 0; r--)
                                {
                                    // The row date is the first 10 characters of the metrics text,
                                    // e.g. "2023-05-01T..." gives 2023-05-01; a shorter value
                                    // throws and the catch below keeps the page unfiltered.
                                    DateTime rowDate = DateTime.Parse(x.AekqZX[metricColumnNbr][r].Substring(0, 10));
                                    if ((rowDate < startDate) || (rowDate > endDate))
                                    {   //remove the row from the data arrays of all columns
                                        for (int c = 0; c < x.ColumnNames.Count; c++)
                                        {
                                            // Each column stores its data in the list matching its
                                            // type code (1 string, 2 number, 3 date); every typed
                                            // column must lose the same row to stay aligned.
                                            if (x.ColumnTypeCodes[c] == 1) { x.AekqZX[c].RemoveAt(r); } else if (x.ColumnTypeCodes[c] == 2) { x.AeXqB5q[c].RemoveAt(r); }
                                            else if (x.ColumnTypeCodes[c] == 3) { x.AeKZgX[c].RemoveAt(r); }
                                        }
                                    }
                                    // Results are newest first, so a row older than the start date
                                    // means later pages are older still and paging stops after
                                    // this page.
                                    if (rowDate < startDate) { processNextPage = false; } //rows older than the startDate; no need for the next page
                                }
                            }
                        }
                    } catch { /*no start date, get all after processing*/ }
                    // The row count is reset and recomputed by PadToLongestColumn after deletions, so it
                    // matches the shortened column lists.
                    x.RowCount = 0;
                    x.PadToLongestColumn(); //adds rows
                    if (metricColumnNbr > -1) { x.SetColumn(metricColumnNbr, x.AeQ1wjJ(metricColumnNbr, raldaDex.g[2548])); }

                    //3. add the rows that passed the date filter
                    if (q.RowCount == 0) { q = x; } else { q.Aeqgv7z(x); } //adds rows
                    string requested = url.ToString();
                    url.Clear();
                    if (processNextPage)
                    {
                        using (JsonDocument d = JsonDocument.Parse(response))
                        {   //exit loop when "next" url doesn't exist
                            JsonElement r = d.RootElement;
                            if ((r.ValueKind != JsonValueKind.Null) && (r.TryGetProperty("_links", out JsonElement ur) && (ur.ValueKind != JsonValueKind.Null) && ur.TryGetProperty("next", out JsonElement un) && (un.ValueKind != JsonValueKind.Null) && un.TryGetProperty(raldaDex.g[2584], out JsonElement uh)))
                                    {   //there is another page to retrieve
                                        // The next link is resolved against the url just
                                        // requested, as in the status report.
                                        url = new StringBuilder(new Uri(new Uri(requested), uh.ToString()).AbsoluteUri);
                                }
                        }
                    }
                }
                for (int k = 0; k < q.ColumnNames.Count; k++)
                {
                    // Column names from the decoder may carry a "_Category" suffix; it is stripped
                    // once after all pages are merged.
                    q.ColumnNames[k] = q.ColumnNames[k].Replace("_Category", string.Empty);
                }
            }
            catch (Exception ex)
            {
                return raldaDex.ErrorFrame("Error: " + ex?.Message);
            }
            return q;
        }

        internal async Task<DataFrame> AekK6yJ(string AeJV7z3j, string Aekq2xj, string Aex2wq9w, bool AexG2zW, CancellationTokenSource cts)
        {
            // Wraps the paged status report and keeps only rows whose status is exactly "Done",
            // unless AexG2zW asks for all rows.
            DataFrame q = await AekK6yJ(AeJV7z3j, Aekq2xj, Aex2wq9w, cts);  //read json api call
            DataFrame x = new DataFrame(); //new output
            int indexStatus = -1;
            int indexCampaignId = -1;
            int indexCampaignName = -1;
            for (int i = 0; i < q.ColumnNames.Count; i++)
            {
                if (q.ColumnNames[i] == "cvcid")
                {
                    indexCampaignId = i;
                }
                else if (q.ColumnNames[i] == "cvcstatus")
                {
                    indexStatus = i;
                }
                else if (q.ColumnNames[i] == "cvcname")
                {
                    indexCampaignName = i;
                }
                // Id and name columns are created as date-typed lists here, but values are copied
                // using the source column's type code below.
                if ((q.ColumnNames[i] == "cvcname") || (q.ColumnNames[i] == "cvcid"))
                { x.addColumn(new List<DateTime?>(), q.ColumnNames[i]); }
                else if (q.ColumnTypeCodes[i] == 1)
                {
                    x.addColumn(new List<string>(), q.ColumnNames[i]);
                }
                else if (q.ColumnTypeCodes[i] == 2)
                {
                    x.addColumn(new List<double?>(), q.ColumnNames[i]);
                }
                else if (q.ColumnTypeCodes[i] == 3)
                {
                    x.addColumn(new List<DateTime?>(), q.ColumnNames[i]);
                }
                else if (q.ColumnTypeCodes[i] == 0)
                {
                    // Columns with type code 0 get no data list; they are skipped when rows are
                    // copied.
                    x.AddEmptyColumn(q.ColumnNames[i]);
                }
            }
            if (indexCampaignId > -1) { q.SetColumn(indexCampaignId, q.AeQ1wjJ(indexCampaignId, raldaDex.g[2548])); }
            if (indexCampaignName > -1) { q.SetColumn(indexCampaignName, q.AeQ1wjJ(indexCampaignName, raldaDex.g[2548])); }
            //loop through all rows of q and add to x if status is "done"
            for (int i = 0; i < q.RowCount; i++)
            {
                // The comparison is case-sensitive; without a status column and with AexG2zW
                // false, no rows are kept.
                if ((AexG2zW) || ((indexStatus > -1) && (q.AekqZX[indexStatus][i] == "Done")))
                {   //done status, add row to output
                    for (int j = 0; j < q.ColumnNames.Count; j++)
                    {   //for each colum copy the row value to the target list data
                        if (q.ColumnTypeCodes[j] == 1)
                        {
                            x.AekqZX[j].Add(q.AekqZX[j][i]);
                        }
                        else if (q.ColumnTypeCodes[j] == 2)
                        {
                            x.AeXqB5q[j].Add(q.AeXqB5q[j][i]);
                        }
                        else if (q.ColumnTypeCodes[j] == 3)
                        {
                            x.AeKZgX[j].Add(q.AeKZgX[j][i]);
                        }
                    }
                }
            }
            // The row count is rebuilt from the copied column data.
            x.PadToLongestColumn();  //adds rows

            q = x;
            return q;
        }

        internal async Task<DataFrame> Aej6qX1w(string AeJV7z3j, List<string> AeX6kG5j, bool AeQKw0x, CancellationTokenSource cts)
        {  //  https://docs.microsoft.com/en-us/dotnet/standard/asynchronous-programming-patterns/interleaving-pattern  
            DataFrame result = new DataFrame(); // to be returned
            // Shared per-instance result slots, keyed by task index; clearing here means two
            // overlapping calls on the same Connector would overwrite each other.
            requestStates.Clear();
            // At most 10 lookups run at once; combined with the 300 ms launch delay below, new
            // requests start no faster than about three per second.
            SemaphoreSlim semaphore = new SemaphoreSlim(10);  //allow multiple simultaneous calls, but not too many
            int taskIndex = 0;  //loop index starting at 0
            int idCount = AeX6kG5j.Count; //nbr of campaigns to retrieve
            foreach (string id in AeX6kG5j)
            {
                // Progress is logged every 10 launched requests, e.g. 0/35, 10/35, 20/35, 30/35;
                // it counts starts, not completions.
                if (taskIndex % 10 == 0) { raldaDex.Ae5vj1jK.AeJ3y3jJ("Completed requests: " + taskIndex.ToString() + "/" + idCount.ToString()); }
                // The lambda must capture a copy; capturing taskIndex itself would let every task
                // see the incremented value and write to the wrong slot.
                int meIndex = taskIndex;  //very important to set the task index here before incrementing
                // Fire-and-forget: completion is detected only by polling requestStates below, not by
                // awaiting these tasks.
                _ = Task.Run(async () =>
                {
                    await semaphore.WaitAsync();
                    // Cancellation is checked after acquiring the slot, so queued tasks drop out
                    // without calling the API but still release the semaphore.
                    if (cts.IsCancellationRequested) { semaphore.Release(); return; }
                    try
                    {
                        await AejgkG(meIndex, AeJV7z3j, id, AeQKw0x, cts);
                    } catch { }
                    semaphore.Release();
                } );
                taskIndex++;
                if (cts.IsCancellationRequested) { break; }
                await Task.Delay(300);
            }
            // Results are collected strictly in id order, so output rows follow the input id list
            // regardless of which parallel lookup finishes first.
            for (int i = 0; i < idCount; i++)
            {   //wait for each item in order
                if (!(cts.IsCancellationRequested))
                {
                    while (true)
                    {  
                        await Task.Delay(85, cts.Token);
                        if (requestStates.ContainsKey(i)) { break; }
                        else if ((!(cts.IsCancellationRequested)) && (requestStates.ContainsKey(idCount - 1)))
                        {   //the last item is set, wait a little longer then move on
                            await Task.Delay(1000, cts.Token);
                            break;
                        }
                        else if (cts.IsCancellationRequested) { break; }
                    }
                    // A slot that is absent or null (failed lookup) is skipped, so the result can
                    // hold fewer campaigns than ids given.
                    if ((!(cts.IsCancellationRequested)) && (requestStates.ContainsKey(i)) && (requestStates[i] != null))
                    {   //append whatever has been retrieved in index order
                        // Nulling the slot after appending lets each per-campaign table be
                        // collected while later ones are still merged.
                        result.Aeqgv7z(requestStates[i]); requestStates[i] = null;  //add object rows, and then dump the reference for garbage collection
                    }
                }
            }
            return result;
        }






    }



}
