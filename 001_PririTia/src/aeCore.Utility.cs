using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {

    public partial class aeCore : ExcelDna.Integration.CustomUI.ExcelRibbon, ExcelDna.Integration.IExcelAddIn, INotifyPropertyChanged {

        #region aeUtility

            // Write a string to a text file
            // filepath: path to output file
            // content: string to be saved to file
            // true: the file was created successfully
            // false: the file was not created
            internal static bool WriteTextFile(string filePath, string content) {
                if(!string.IsNullOrEmpty(filePath)) {
                    try {
                        using(StreamWriter sw = new StreamWriter(filePath)) {
                            sw.Write(content);
                            return true;
                        }
                    } catch(Exception) { }
                }
                // Any exception from the writer is swallowed above, so false covers both a null or
                // empty path and a failed write (bad path, denied access, locked file).
                return false;
            }
            // Write a list of strings to a text file
            // filepath: path to output file
            // content: list of strings to save
            // true: the file was created successfully
            // false: the file was not created
            internal static bool WriteLinesFile(string filePath, List<string> lines) {
                // A null or empty path returns false without touching the disk. The file is
                // overwritten, not appended, and every line gets a line break, including the last.
                if(!string.IsNullOrEmpty(filePath)) {
                    try {
                        // A null list throws and is caught, so it returns false like any other
                        // failure.
                        File.WriteAllLines(filePath, lines, System.Text.Encoding.UTF8);
                        return true;
                    } catch(Exception) { }
                }
                return false;
            }
            // Append a string to a text file
            // filepath: path to output file
            // content: string to be appended to file
            // true: text was appended successfully
            // false: text was not appended
            internal static bool AppendTextFile(string filePath, string text) {
                if(!string.IsNullOrEmpty(filePath)) {
                    try {
                        // A line break is always added after the text, so each call adds one line.
                        // Calling this with Environment.NewLine alone leaves an empty line in the
                        // file.
                        File.AppendAllText(filePath, text + Environment.NewLine, System.Text.Encoding.UTF8);
                        return true;
                    } catch { }
                }
                return false;
            }
            // Append a list of strings to a text file
            // filepath: path to output file
            // content: string to be appended to file
            // true: text was appended successfully
            // false: text was not appended
            internal static bool AppendLinesFile(string filePath, List<string> lines) {
                // An empty list still counts as success and the file is created if it is missing.
                if(!string.IsNullOrEmpty(filePath)) {
                    try {
                        File.AppendAllLines(filePath, lines, System.Text.Encoding.UTF8);
                        return true;
                    } catch { }
                }
                return false;
            }
            // Use appendable/locking file write
            internal static async Task<bool> AppendTextLockedAsync(string filePath, string content, CancellationTokenSource cts) {
                bool written = false;
                int retryCount = 0;
                bool done = false;
                // The loop only ends on a successful write, after more than 20 IOExceptions, or on
                // cancellation after a failed try. With 233 ms between tries, a file that stays
                // locked gives up after about 20 x 233 ms, so near 4.7 seconds.
                while(!done) {
                    try {
                        // FileShare.None keeps other writers out while this line is written, so an
                        // open handle elsewhere throws IOException and is retried. Exceptions that
                        // are not IOException, such as denied access or a null path, are not
                        // caught and reach the caller.
                        using(FileStream stream = File.Open(filePath, FileMode.Append, FileAccess.Write, FileShare.None)) {
                            StreamWriter writer = new StreamWriter(stream);
                            writer.WriteLine(content);
                            // The flags are set before Close, so if the flush inside Close throws
                            // IOException the method still retries. That can write the same
                            // content twice.
                            done = true;
                            written = true;
                            writer.Close();
                            stream.Close();
                        }
                    }
                    catch (IOException) {
                        retryCount++;
                        // Cancellation is only checked after a failed try, never before the first
                        // one. The token is not passed to Task.Delay, so a cancel during the wait
                        // takes effect at the next failure.
                        if (retryCount > 20 || cts.IsCancellationRequested ) { done = true; break; }
                        await Task.Delay(233);
                    }
                }
                return written;
            }
            // Write to a zip file
            // dirpath: directory of the output file
            // filename: filename within zip file
            // content: string to be saved to file
            // true: the file was created successfully
            // false: the file was not created
            internal static bool WriteZipFile(string dirPath, string fileName, string content) {
                // Only the file name is checked. The zip path comes from CombinePath with the
                // directory and name, and the entry inside is the name plus ".txt", so each zip
                // holds exactly one entry.
                if(!string.IsNullOrEmpty(fileName)) {
                    string filePath = CombinePath(dirPath, fileName);
                    try {
                        // FileMode.Create truncates any existing zip, so earlier entries are lost.
                        // Update mode needs a stream that can be read and sought, which this
                        // FileStream is.
                        using(FileStream zipFS = new FileStream(filePath, FileMode.Create))
                        using(ZipArchive archive = new ZipArchive(zipFS, ZipArchiveMode.Update)) {
                            using(StreamWriter writer = new StreamWriter(archive.CreateEntry(fileName + ".txt").Open())) {
                                writer.Write(content);
                            }
                        }
                        // It returns true only after the archive is disposed, so the zip is fully
                        // written when true is seen. Any failure, including a bad directory, gives
                        // false.
                        return true;
                    } catch(Exception) { }
                }
                return false;
            }
            // Write to a zip
            // dirpath: directory of the output file
            // filename: filename within zip file
            // content: list of strings to be saved to file
            // true: the file was created successfully
            // false: the file was not created
            internal static bool WriteZipLines(string dirPath, string fileName, List<string> lines) {
                if(!string.IsNullOrEmpty(fileName)) {
                    string filePath = CombinePath(dirPath, fileName);
                    try {
                        using(FileStream zipFS = new FileStream(filePath, FileMode.Create))
                        using(ZipArchive archive = new ZipArchive(zipFS, ZipArchiveMode.Update)) {
                            using(StreamWriter writer = new StreamWriter(archive.CreateEntry(fileName + ".txt").Open())) {
                                // A null list throws inside the try and returns false. A file may
                                // be left behind, since the FileStream was opened first.
                                foreach(string line in lines) {
                                    writer.WriteLine(line);
                                }
                            }
                        }
                        return true;
                    } catch(Exception) { }
                }
                return false;
            }
            // Read a key=value settings file
            internal static Dictionary<string, string> ReadSettingsFile(string fileName) {
                Dictionary<string, string> settings = new Dictionary<string, string>();
                // With no settings folder set (UserRoot empty), an empty dictionary is returned and
                // nothing is read or written.
                if(string.IsNullOrEmpty(UserRoot)) {
                    return settings;
                }
                bool needsRewrite = false;
                string filePath = CombinePath(UserRoot, fileName);
                if(Aek9jKg(filePath)) {
                    List<string> lines = AeJVbV(filePath);
                    foreach(string line in lines) {
                        // Empty lines and lines without '=' are dropped. needsRewrite is set so
                        // the rewrite removes them from the file.
                        if(!string.IsNullOrEmpty(line) && line.IndexOf('=') > -1) { 
                            // The key ends at the first '=', so the value may hold more '=' signs.
                            // For example "a=b=c" gives key "a" and value "b=c".
                            string key = line.Substring(0, line.IndexOf('='));
                            // Comment lines and lines with an empty key get a fresh GUID in front.
                            // They stay unique and are kept as entries, but the file is rewritten
                            // with the changed key. For example "#note=x" becomes "<guid>#note=x".
                            if(string.IsNullOrEmpty(key) || key.StartsWith("#")) {
                                key = System.Guid.NewGuid().ToString() + key;
                                needsRewrite = true;
                            }
                            string value = line.Substring(line.IndexOf('=') + 1);
                            // A repeated key gets "_" added until it is unique, so both values
                            // survive. For example a second "a" becomes "a_", and a third becomes
                            // "a__".
                            while(settings.ContainsKey(key)) { key += "_"; needsRewrite = true; }
                            settings.Add(key, value);
                        } else { needsRewrite = true; }
                    }
                    // The file is written back only when something was normalised. The rewrite
                    // uses WriteSettingsFile, so it keeps the dictionary's order and the changed
                    // keys.
                    if(needsRewrite) { WriteSettingsFile(fileName, settings); }
                }
                return settings;
            }
            /// <summary>
            /// Writes one "key=value" line per entry, replacing the whole file. It returns false
            /// when no settings folder is set or the write fails.
            /// </summary>
            internal static bool WriteSettingsFile(string fileName, Dictionary<string, string> settings) {
                if(string.IsNullOrEmpty(UserRoot)) {
                    return false;
                }
                List<string> lines = new List<string>();
                foreach (string item in settings.Keys) {
                    lines.Add(item + "=" + settings[item]);
                } 
                // A value holding a line break is written as is, so reading it back splits it into
                // two lines and the part without '=' is dropped.
                return WriteLinesFile(CombinePath(UserRoot, fileName), lines);
            }
            // http request
            internal static async Task<string> SendRequestAsync(string httpMethod, string url, string accessToken, NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, CancellationTokenSource cts) {

                // Cancellation before sending returns null, which differs from the "Process
                // canceled." text returned after the send.
                if(cts.IsCancellationRequested) { return null; }

                // result class
                RequestResult result = new RequestResult();

                // uri converter
                Uri uri = new Uri(url, new UriCreationOptions { DangerousDisablePathAndQueryCanonicalization = true });

                // The Uri is built above, outside the try, so a malformed or null url throws to
                // the caller. It does not come back as an error string.
                try {

                    // http method
                    HttpMethod method;
                    // GET
                    if(httpMethod.Equals(GET, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Get; }
                    // DELETE
                    else if(httpMethod.Equals(AeVb5k7g, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Delete; }
                    // HEAD
                    else if(httpMethod.Equals(AeB7jx0q, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Head; }
                    // POST
                    else if(httpMethod.Equals(Ae1bxQx, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Post; }
                    // PUT
                    else if(httpMethod.Equals(PUT, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Put; }
                    // Other
                    else { method = new HttpMethod(httpMethod.ToUpper()); }

                    // http request message
                    HttpRequestMessage request = new HttpRequestMessage(method, uri);

                    // Set timeout
                    HttpRequestExtensions.SetTimeout(request, TimeSpan.FromSeconds(timeoutSeconds));

                    // request headers
                    if (headers != null && headers.Count > 0) {
                        for(int i = 0; i < headers.Count; i++) {
                            // Headers.Add validates names and values, so a restricted or content
                            // header here throws and comes back as an error string. The request is
                            // not sent.
                            request.Headers.Add(headers.GetKey(i), headers.Get(i));
                        }
                    }

                    // set default access token
                    if(!string.IsNullOrEmpty(accessToken)) {
                        // The token is passed through AeX7v1b1b before it goes into the header.
                        // The debug masking matches on that same transformed value.
                        request.Headers.Add(GoogleAPI.GAPIConnector.AuthorizationHeader, GoogleAPI.GAPIConnector.BearerPrefix + AeX7v1b1b(accessToken));
                    }

                    // enable gzip
                    if(useGzip) {
                        // Gzip is only requested here, and decompressed below only if the response
                        // declares gzip encoding.
                        request.Headers.Add("Accept-Encoding", "gzip");
                    }

                    // post content
                    if(!string.IsNullOrEmpty(postContent)) {
                        // Content is only attached when postContent is not empty, so contentType
                        // is ignored for an empty body.
                        request.Content = new StringContent(postContent, Encoding.UTF8, contentType);;
                    }

                    // Send request
                    using(HttpResponseMessage response = await AeXyBG.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token)) {

                        // The token stops SendAsync itself, so this check only sees a cancel that
                        // lands just after the headers arrive.
                        if(cts.IsCancellationRequested) { result.IsSuccessStatusCode = false; result.Content = "Process canceled."; goto Done; }

                        result.IsSuccessStatusCode = response.IsSuccessStatusCode;
                        result.StatusCode = (int)response.StatusCode;
                        result.ReasonPhrase = response.ReasonPhrase;
                        if(response.Content != null) {

                            // Handle gzip
                            if(useGzip && response.Content.Headers.ContentEncoding.Any(x => x == "gzip")) {
                                using(Stream s = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                                using(Stream decompressed = new GZipStream(s, CompressionMode.Decompress))
                                using(StreamReader reader = new StreamReader(decompressed)) {
                                    result.Content = reader.ReadToEnd();
                                    // goto skips the plain read below, so the body is read only
                                    // once.
                                    goto Done;
                                }
                            }

                            // If not gzip, read as normal
                            result.Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        }

                        goto Done;
                    }

                } catch(TimeoutException) { result.IsSuccessStatusCode = false; result.ExceptionMessage = "Request timeout " + timeoutSeconds.ToString() + " seconds - Check Filter 'Process.ExpireSeconds' or Argument 'timeout_seconds'"; } catch(HttpRequestException httpEx) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + httpEx.InnerException?.Message; } catch(Exception ex) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + ex?.Message; }

                // All paths meet here. Cancellation overrides every result, including a success
                // that was already read.
                Done:

                if(cts.IsCancellationRequested) { return "Process canceled."; }

                // On success the raw body is returned. It may be null if the response had no
                // content.
                if(result.IsSuccessStatusCode) { return result.Content; }

                // handle exception
                if(string.IsNullOrEmpty(result.ExceptionMessage)) {
                    // When an HTTP error comes without content, result.Content is null here and
                    // Replace throws, which is not caught inside this method.
                    string errorText = result.Content.Replace('\n', ' ').Replace("\r", string.Empty);
                    // Runs of spaces are squeezed to one space, so line breaks and indenting in an
                    // error body become single spaces.
                    while(errorText.Contains(new string(' ' , 2))) {
                        errorText = errorText.Replace(new string(' ' , 2), ' '.ToString());
                    }
                    // Bodies over 610 characters keep the first and last 300 with a marker
                    // between. For example 1000 characters become 300 + 8 + 300 = 608.
                    if(errorText.Length > 610) { errorText = errorText.Substring(0, 300) + "[ omit ]" + errorText.Substring(errorText.Length - 300,300); }
                    return ("!Error " + result.StatusCode.ToString() + " " + result.ReasonPhrase + MessageSeparator + errorText);
                } else {
                    return result.ExceptionMessage;
                }
            }
            // http request
            internal static async Task<string> SendRequestAsync(string httpMethod, string url, string accessToken, NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, string debugFileName, CancellationTokenSource cts) {

                // This overload also logs to a debug file. Cancellation before sending still
                // returns null and writes nothing to that file.
                if(cts.IsCancellationRequested) { return null; }

                // result class
                RequestResult result = new RequestResult();

                // uri converter
                Uri uri = new Uri(url, new UriCreationOptions { DangerousDisablePathAndQueryCanonicalization = true });

                // debug output txt
                List<string> debugLines = new List<string>();

                try {

                    // http method
                    HttpMethod method;
                    // GET
                    if(httpMethod.Equals(GET, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Get; }
                    // DELETE
                    else if(httpMethod.Equals(AeVb5k7g, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Delete; }
                    // HEAD
                    else if(httpMethod.Equals(AeB7jx0q, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Head; }
                    // POST
                    else if(httpMethod.Equals(Ae1bxQx, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Post; }
                    // PUT
                    else if(httpMethod.Equals(PUT, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Put; }
                    // Other
                    else { method = new HttpMethod(httpMethod.ToUpper()); }

                    // http request message
                    HttpRequestMessage request = new HttpRequestMessage(method, uri);

                    // timeout config method to apply on each request
                    HttpRequestExtensions.SetTimeout(request, TimeSpan.FromSeconds(timeoutSeconds));

                    // request headers
                    if (headers != null && headers.Count > 0) {
                        for(int i = 0; i < headers.Count; i++) {
                            request.Headers.Add(headers.GetKey(i), headers.Get(i));
                        }
                    }

                    // set default access token
                    if(!string.IsNullOrEmpty(accessToken)) {
                        request.Headers.Add(GoogleAPI.GAPIConnector.AuthorizationHeader, GoogleAPI.GAPIConnector.BearerPrefix + AeX7v1b1b(accessToken));
                    }

                    // enable gzip
                    if(useGzip) {
                        request.Headers.Add("Accept-Encoding", "gzip");
                    }

                    // post content
                    if(!string.IsNullOrEmpty(postContent)) {
                        request.Content = new StringContent(postContent, Encoding.UTF8, contentType);
                    }

                    // Debug
                    if(Ae5k9jqZ) {
                        try {
                            // Add request to debug output
                            if (request != null && request.ToString() != null) {
                                string[] requestLines = request.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                                for(int j = 0; j < requestLines.Length; j++) {
                                    if(!string.IsNullOrEmpty(requestLines[j])) {
                                        // Masking matches the token after AeX7v1b1b, the same form
                                        // put in the header above. The ConstantContact value is
                                        // matched as it stands.
                                        if(!string.IsNullOrEmpty(accessToken)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(accessToken), "[ omit ]"); }
                                        if(!string.IsNullOrEmpty(aeConnectorWebmasterTools.SearchConsoleAccounts.AeK3qkZ)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(aeConnectorWebmasterTools.SearchConsoleAccounts.AeK3qkZ), "[ omit ]"); }
                                        if(!string.IsNullOrEmpty(brabeBex.AdsAccounts.Ae3qg4gv)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(brabeBex.AdsAccounts.Ae3qg4gv), "[ omit ]"); }
                                        // Each secret is only replaced when it is set, because
                                        // Replace throws on an empty search string.
                                        if(!string.IsNullOrEmpty(cyraRa.ConstantContactAccounts.Ae4qwK4g)) { requestLines[j] = requestLines[j].Replace(cyraRa.ConstantContactAccounts.Ae4qwK4g, "[ omit ]"); }
                                    }
                                }
                                debugLines.Add(string.Join(Environment.NewLine, requestLines));
                                if(!string.IsNullOrEmpty(postContent)) {
                                    string debugContent = postContent;

                                    if(!string.IsNullOrEmpty(talnoTra.BingAdsOAuth.ClientSecret)) { debugContent = debugContent.Replace(AeX7v1b1b(talnoTra.BingAdsOAuth.ClientSecret), "[ omit ]"); }
                                    if(!string.IsNullOrEmpty(accessToken)) { debugContent = debugContent.Replace(AeX7v1b1b(accessToken), "[ omit ]"); }

                                    debugLines.Add("CONTENT:" + Environment.NewLine + debugContent); 
                                }
                            }
                            // A null entry is written as an empty line, which separates the
                            // request from the response in the log.
                            debugLines.Add(null);
                        } catch { }
                    }

                    // Send request
                    using(HttpResponseMessage response = await AeXyBG.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token)) {

                        if (cts.IsCancellationRequested) { result.IsSuccessStatusCode = false; result.Content = "Process canceled."; goto Done; }

                        result.IsSuccessStatusCode = response.IsSuccessStatusCode;
                        result.StatusCode = (int)response.StatusCode;
                        result.ReasonPhrase = response.ReasonPhrase;
                        if(response.Content != null) {

                            // Handle gzip
                            if(useGzip && response.Content.Headers.ContentEncoding.Any(x => x == "gzip")) {
                                using(Stream s = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                                using(Stream decompressed = new GZipStream(s, CompressionMode.Decompress))
                                using(StreamReader reader = new StreamReader(decompressed)) {
                                    result.Content = reader.ReadToEnd();
                                    goto Done;
                                }
                            }

                            // If not gzip, read as normal
                            result.Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        }

                        goto Done;
                    }

                } catch (TimeoutException) { result.IsSuccessStatusCode = false; result.ExceptionMessage = "Request timeout " + timeoutSeconds.ToString() + " seconds - Check Filter 'Process.ExpireSeconds' or Argument 'timeout_seconds'"; } catch (HttpRequestException httpEx) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + httpEx.InnerException?.Message; } catch(Exception ex) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + ex?.Message; }

                Done:

                if(cts.IsCancellationRequested) {
                    // On cancellation only this marker is appended, and the gathered request lines
                    // are dropped.
                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "Process canceled."); // Save debug message to file
                    return "Process canceled.";
                }

                // Debug
                if (Ae5k9jqZ) {
                    debugLines.Add("STATUSCODE:" + result.StatusCode.ToString());
                    debugLines.Add("REASONPHRASE:" + result.ReasonPhrase);
                    debugLines.Add("EXCEPTIONS:" + result.ExceptionMessage);
                    debugLines.Add("CONTENT:" + Environment.NewLine + result.Content);
                    // The response body is logged as is, unmasked and not shortened, and it is
                    // appended so calls build up in one file.
                    AppendLinesFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), debugLines); // Save debug message to file
                }

                if(result.IsSuccessStatusCode) { return result.Content; }

                // handle exception
                if(string.IsNullOrEmpty(result.ExceptionMessage)) {
                    string errorText = result.Content.Replace('\n', ' ').Replace("\r", string.Empty);
                    while(errorText.Contains(new string(' ' , 2))) {
                        errorText = errorText.Replace(new string(' ' , 2), " ");
                    }
                    if(errorText.Length > 610) { errorText = errorText.Substring(0, 300) + "[ omit ]" + errorText.Substring(errorText.Length - 300 , 300); }
                    return "!Error " + result.StatusCode.ToString() + " " + result.ReasonPhrase + MessageSeparator + errorText;
                } else {
                    return result.ExceptionMessage;
                }

            }
            // http request
            internal static async Task<RequestResult> SendRequestResultAsync(string httpMethod, string url, string accessToken, NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, string debugFileName, CancellationTokenSource cts) {

                // result
                RequestResult result = new RequestResult();

                if(cts.IsCancellationRequested) { return result; }

                // uri converter
                Uri uri = new Uri(url, new UriCreationOptions { DangerousDisablePathAndQueryCanonicalization = true });

                try {

                    // http method
                    HttpMethod method;
                    // GET
                    if(httpMethod.Equals(GET, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Get; }
                    // DELETE
                    else if(httpMethod.Equals(AeVb5k7g, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Delete; }
                    // HEAD
                    else if(httpMethod.Equals(AeB7jx0q, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Head; }
                    // POST
                    else if(httpMethod.Equals(Ae1bxQx, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Post; }
                    // PUT
                    else if(httpMethod.Equals(PUT, StringComparison.OrdinalIgnoreCase)) { method = HttpMethod.Put; }
                    // Other
                    else { method = new HttpMethod(httpMethod.ToUpper()); }

                    // http request message
                    HttpRequestMessage request = new HttpRequestMessage(method, uri);

                    // timeout config method to apply on each request
                    HttpRequestExtensions.SetTimeout(request, TimeSpan.FromSeconds(timeoutSeconds));

                    // request headers
                    if (headers != null && headers.Count > 0) {
                        for(int i = 0; i < headers.Count; i++) {
                            request.Headers.Add(headers.GetKey(i), headers.Get(i));
                        }
                    }

                    // set default access token
                    if(!string.IsNullOrEmpty(accessToken)) {
                        request.Headers.Add(GoogleAPI.GAPIConnector.AuthorizationHeader, GoogleAPI.GAPIConnector.BearerPrefix + AeX7v1b1b(accessToken));
                    }

                    // enable gzip
                    if(useGzip) {
                        request.Headers.Add("Accept-Encoding", "gzip");
                    }

                    // post content
                    if(!string.IsNullOrEmpty(postContent)) {
                        request.Content = new StringContent(postContent, Encoding.UTF8, contentType);
                    }

                    // Debug
                    if(Ae5k9jqZ && !string.IsNullOrEmpty(debugFileName)) {
                        try {
                            // Add request to debug output
                            if(request != null && request.ToString() != null) {
                                string[] requestLines = request.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                                for(int j = 0; j < requestLines.Length; j++) {
                                    if(!string.IsNullOrEmpty(requestLines[j])) {
                                        if(!string.IsNullOrEmpty(accessToken)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(accessToken), "[ omit ]"); }
                                        if(!string.IsNullOrEmpty(aeConnectorWebmasterTools.SearchConsoleAccounts.AeK3qkZ)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(aeConnectorWebmasterTools.SearchConsoleAccounts.AeK3qkZ), "[ omit ]"); }
                                        if(!string.IsNullOrEmpty(brabeBex.AdsAccounts.Ae3qg4gv)) { requestLines[j] = requestLines[j].Replace(AeX7v1b1b(brabeBex.AdsAccounts.Ae3qg4gv), "[ omit ]"); }
                                        if(!string.IsNullOrEmpty(cyraRa.ConstantContactAccounts.Ae4qwK4g)) { requestLines[j] = requestLines[j].Replace(cyraRa.ConstantContactAccounts.Ae4qwK4g, "[ omit ]"); }
                                    }
                                }
                                WriteTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), string.Join(Environment.NewLine, requestLines) + Environment.NewLine);
                                if(!string.IsNullOrEmpty(postContent)) {
                                    string debugContent = postContent;

                                    if(!string.IsNullOrEmpty(talnoTra.BingAdsOAuth.ClientSecret)) { debugContent = debugContent.Replace(AeX7v1b1b(talnoTra.BingAdsOAuth.ClientSecret), "[ omit ]"); }
                                    if(!string.IsNullOrEmpty(accessToken)) { debugContent = debugContent.Replace(AeX7v1b1b(accessToken), "[ omit ]"); }

                                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "CONTENT:" + Environment.NewLine + debugContent + Environment.NewLine);
                                }
                            }
                            // This AppendTextFile call adds its own line break, so a blank line
                            // separates the request from the response.
                            AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), Environment.NewLine);
                        } catch { }
                    }

                    // Send request
                    var response = await AeXyBG.SendAsync(request, cts.Token);

                    if(cts.IsCancellationRequested) { result.IsSuccessStatusCode = false; result.Content = "Process canceled."; goto Done; }

                    result.IsSuccessStatusCode = response.IsSuccessStatusCode;
                    result.StatusCode = (int)response.StatusCode;
                    result.ReasonPhrase = response.ReasonPhrase;

                    // Handle gzip
                    if(useGzip && response.Content.Headers.ContentEncoding.Any(x => x == "gzip")) {
                        using(Stream s = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        using(Stream decompressed = new GZipStream(s, CompressionMode.Decompress))
                        using(StreamReader reader = new StreamReader(decompressed)) {
                            result.Content = reader.ReadToEnd();
                            goto Done;
                        }
                    }

                    // If not gzip, read as normal
                    result.Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                } catch(TimeoutException) { result.IsSuccessStatusCode = false; result.ExceptionMessage = "Request timeout " + timeoutSeconds.ToString() + " seconds - Check Filter 'Process.ExpireSeconds' or Argument 'timeout_seconds'"; } catch(HttpRequestException httpEx) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + httpEx.InnerException?.Message; } catch(Exception ex) { result.IsSuccessStatusCode = false; result.ExceptionMessage = AeV7gb1g + MessageSeparator + ex?.Message; }

                Done:

                if(cts.IsCancellationRequested) { result.IsSuccessStatusCode = false; result.ExceptionMessage = "Process canceled."; }

                // Debug
                if(Ae5k9jqZ && !string.IsNullOrEmpty(debugFileName)) {
                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "STATUSCODE:" + result.StatusCode.ToString() + Environment.NewLine);
                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "REASONPHRASE:" + result.ReasonPhrase + Environment.NewLine);
                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "EXCEPTIONS:" + result.ExceptionMessage + Environment.NewLine);
                    AppendTextFile(CombinePath(AeJ2j8b9v, debugFileName + ".txt"), "CONTENT:" + Environment.NewLine + result.Content);
                }

                return result;
            }

        #endregion
    }
}
