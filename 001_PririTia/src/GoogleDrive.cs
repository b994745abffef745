using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PririTia
{
    internal class GoogleDrive
    {
        /// <summary>
        /// The id of the root folder found by the last full listing of a Google Drive account.
        /// </summary>
        internal static string RootFolderId { get; set; }

        /// <summary>
        /// Queries Google Drive for all files in the given Google Drive account. After each page of results,
        /// the function queries Drive for any remaining files.
        /// <para>
        /// The dictionary uses the file id as the key. All items are returned, including folders.
        /// </para>
        /// <para>The full names of the items are filled in once the whole account has been read.</para>
        /// </summary>
        /// <param name="accountAlias">An alias for the Google account.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>The items keyed by file id. The dictionary is empty if a cancel was requested or no access token was available.</returns>
        internal static async System.Threading.Tasks.Task<Dictionary<string, DriveItem>> ListAllFiles(string accountAlias, System.Threading.CancellationTokenSource cts)
        {
            Dictionary<string, DriveItem> items = new Dictionary<string, DriveItem>();

            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested)
                return items;

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
                return items;  // No access token.

            // Build the query string.
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1253]); // API query string for all files.
            query.Append(raldaDex.UrlEncode(raldaDex.g[1254]));   // Request the fields for each entity.
            query.Append(raldaDex.g[1255] + raldaDex.Aek8kK5y);  // Generate an error message on failure.
            string url = query.ToString();    // Also gives the initial URL.

            // Query Drive.
            while (!string.IsNullOrEmpty(url))
            {
                string response = await raldaDex.SendRequestAsync("GET", url, accessToken, null,
                    "application/json", null, true, 100, raldaDex.g[1256], cts).ConfigureAwait(false);
                // A response starting with '!' is treated as an error throughout this class.
                // Returning here ends the listing with whatever earlier pages already added, so a
                // failed later page gives a partial result rather than an empty one.
                if (string.IsNullOrEmpty(response) || response.StartsWith('!'))
                    return items;

                // Otherwise, process the result.
                using (System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(response))
                {
                    try
                    {
                        // Get the page token and see if more data remains. Put back the next page token in the URL.
                        url = null;
                        var root = document.RootElement;
                        if (root.TryGetProperty(raldaDex.g[1257], out var nextPageToken) &&
                            nextPageToken.ValueKind != System.Text.Json.JsonValueKind.Null)
                        {
                            // Each next request is the original query plus the page token, so
                            // every page asks for the same fields as the first.
                            url = query.ToString() + raldaDex.g[1258] + nextPageToken.GetString();
                        }

                        // Process the files.
                        var files = root.GetProperty(raldaDex.g[1259]);
                        foreach (var file in files.EnumerateArray())
                        {
                            // An entry that lacks one of these properties, has an empty parents
                            // array, or repeats an id already added throws here and is skipped.
                            // For a repeated id the first entry is kept.
                            try
                            {
                                string id = file.GetProperty(raldaDex.g[1260]).GetString()!;
                                string name = file.GetProperty(raldaDex.g[698]).GetString()!;
                                var parents = file.GetProperty(raldaDex.g[1261]);
                                // Only the first parent is kept, so an item with several parents
                                // appears under just one path.
                                string parent = parents[0].GetString()!;
                                string mimeType = file.GetProperty(raldaDex.g[1262]).GetString()!;
                                bool flag = file.GetProperty(raldaDex.g[1263]).GetBoolean();
                                DriveItem item = new DriveItem(id, name, parent, mimeType, flag);
                                items.Add(id, item);
                            }
                            catch { continue; }
                        }
                    }
                    catch { continue; }
                }
            }

            // If there are items, find the root folder.
            if (items.Count > 0)
            {
                // Scan the keys and find the root. The root will have the mimeType of 'application/vnd.google-apps.folder',
                // an empty string for parent, and will not exist in the parent column of the dictionary. If multiple roots
                // are found, choose the first one found and change the parents of the additional roots to the chosen one.
                string? separator = Path.DirectorySeparatorChar.ToString();
                // Reset on every listing that returned items, so the value always belongs to the
                // latest account read.
                RootFolderId = null;
                foreach (string key in items.Keys)
                {
                    // A folder whose parent id is not among the listed items sits directly under
                    // the real root, which the listing does not return. The parent id of the first
                    // such folder becomes the root id.
                    if (items[key].MimeType.Contains(raldaDex.g[848])
                        && string.IsNullOrEmpty(items[key].FullName)
                        && !items.ContainsKey(items[key].Parent))
                    {
                        if (RootFolderId == null)
                        {
                            items[key].FullName = null;
                            RootFolderId = items[key].Parent;
                        }
                        else
                        {
                            // An extra root.
                            if (items[key].Parent != RootFolderId)
                                items[key].Parent = RootFolderId;
                        }
                    }
                }

                // Add the root folder itself, which the listing does not return.
                DriveItem rootItem = new DriveItem(RootFolderId, null, raldaDex.g[651], raldaDex.g[848], true);
                // The root's full name is the bare separator, which the path loop below treats as
                // the base for the first level.
                rootItem.FullName = Path.DirectorySeparatorChar.ToString();
                if (RootFolderId != null)
                    items.Add(RootFolderId, rootItem);
            }

            // Now, fill in the full file names, starting from the root. This method assumes that the source Google
            // Drive account is not corrupt.
            if (items.Count > 0)
            {
                bool changed;
                // Each pass names every item whose parent already has a full name, so an item
                // listed before its parent waits for a later pass. The loop stops after the first
                // pass that names nothing. Items whose parent chain never reaches a named item
                // keep a null full name. Example, with '\' as the separator: root "\" then folder
                // Docs becomes "\Docs", then its file a.xlsx becomes "\Docs\a.xlsx".
                do
                {
                    changed = false;
                    // Only properties of the values change inside this loop, never the set of
                    // keys, so enumerating Keys stays valid.
                    foreach (string key in items.Keys)
                    {
                        if (items[key].FullName == null && items.ContainsKey(items[key].Parent))
                        {
                            if (items[items[key].Parent].FullName != null)
                            {
                                // Parent is resolved.
                                if (items[items[key].Parent].FullName == Path.DirectorySeparatorChar.ToString())
                                    items[key].FullName = Path.DirectorySeparatorChar + items[key].Name;
                                else
                                    items[key].FullName = items[items[key].Parent].FullName + Path.DirectorySeparatorChar
                                        + items[key].Name;
                                // Set only when a name was filled in, so the loop ends once
                                // nothing more can be resolved.
                                changed = true;
                            }
                        }
                    }
                }
                while (changed);
            }

            return items;
        }

        /// <summary>
        /// Lists the items in a Google Drive folder.
        /// </summary>
        /// <param name="accountAlias">An alias for the Google account.</param>
        /// <param name="folderId">The id of the folder. An empty value means the root.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>The item names keyed by file id, or a single entry holding an error message if no access token was available.</returns>
        internal static async System.Threading.Tasks.Task<Dictionary<string, string>> ListFolderItems(string accountAlias,
            string folderId, System.Threading.CancellationTokenSource cts)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();

            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested) 
                return items;

            // An empty id is replaced by the root marker, so the query and any error entry use
            // that marker.
            if (string.IsNullOrEmpty(folderId)) 
                folderId = raldaDex.g[1264];

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
            {
                // On a token failure the single entry is keyed by the folder id and holds a
                // message in place of a name. Callers must tell it apart from a real listing.
                items.Add(folderId, $"{raldaDex.g[1265]}{raldaDex.MessageSeparator}{accountAlias}");
                return items;  // No access token.
            }

            // Build the query string.
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1266]);   // API query statement.
            query.Append(raldaDex.g[1267]);
            query.Append(folderId).Append(raldaDex.g[1268]);   // Folder whose items we want.
            query.Append(raldaDex.g[1255] + raldaDex.Aek8kK5y);  // Generate an error message on failure.

            // Query Drive. Each next request is the original query plus the page token, so every
            // page asks for the same fields as the first.
            string? url = query.ToString();
            while (!string.IsNullOrEmpty(url))
            {
                string? response = await raldaDex.SendRequestAsync("GET", url, accessToken, null,
                    "application/json", null, true, 100, raldaDex.g[1269], cts).ConfigureAwait(false);
                url = null;
                if (!string.IsNullOrEmpty(response) && !response.StartsWith('!'))
                {
                    // Get the page token and see if more data remains.
                    using (System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(response))
                    {
                        if (document.RootElement.TryGetProperty(raldaDex.g[1257], out var nextPageToken) &&
                            nextPageToken.ValueKind != System.Text.Json.JsonValueKind.Null)
                            url = query.ToString() + raldaDex.g[1258] + nextPageToken.GetString();
                    }

                    // Otherwise, process the result. This is resilient to a change in the order of the data items.
                    object[,] table = raldaDex.AeVJJv.JsonDecode(response, raldaDex.g[1259], raldaDex.g[1270]);
                    // Row 0 of the table holds the property names and the later rows hold one item
                    // each. At least two columns are needed to get both an id and a name.
                    if (table.GetLength(0) > 0 && table.GetLength(1) > 1)
                    {
                        // If a header is not found, its index stays 0, so that value is read from the
                        // first column.
                        int idColumn = 0, nameColumn = 0;
                        // Look for columns.
                        for (int column = 0; column < table.GetLength(1); column++)
                        {
                            string header = (table[0, column] ?? string.Empty).ToString();
                            if (header == raldaDex.g[1260])
                                idColumn = column;
                            if (header == raldaDex.g[698])
                                nameColumn = column;
                        }

                        // Load the file info. The columns do not have to be in a certain order.
                        for (int row = 1; row < table.GetLength(0); row++)
                        {
                            string id = (table[row, idColumn] ?? string.Empty).ToString();
                            string name = (table[row, nameColumn] ?? string.Empty).ToString();
                            // Rows without both an id and a name are left out.
                            if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(name))
                                items.Add(id, name);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Queries Google Drive for all folders that are not in the trash.
        /// </summary>
        /// <param name="accountAlias">An alias for the Google account.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>The folders keyed by folder id, including entries added for the root folders.</returns>
        internal static async System.Threading.Tasks.Task<Dictionary<string, DriveItem>> ListAllFolders(string accountAlias, System.Threading.CancellationTokenSource cts)
        {
            Dictionary<string, DriveItem> folders = new Dictionary<string, DriveItem>();

            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested)
                return folders;

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
                return folders;  // No access token.

            // Build the query string. 
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1271]); // API statement to return all folders.
            query.Append(raldaDex.UrlEncode("mimeType=\"application/vnd.google-apps.folder\"" 
                + " and trashed=false"));   // Used to ensure that all items have a parent in the returned list.
            query.Append(raldaDex.UrlEncode(raldaDex.g[1272]));   // Request a few fields for each folder.
            query.Append(raldaDex.g[1255] + raldaDex.Aek8kK5y);  // Generate an error message on failure.

            // Query Drive. Each next request is the original query plus the page token, so every
            // page asks for the same fields as the first.
            string? url = query.ToString();
            while (!string.IsNullOrEmpty(url))
            {
                string? response = await raldaDex.SendRequestAsync("GET", url, accessToken, null,
                    "application/json", null, true, 100, raldaDex.g[1273], cts).ConfigureAwait(false);
                url = null;
                if (!string.IsNullOrEmpty(response) && !response.StartsWith('!'))
                {
                    // Get the page token and see if more data remains.
                    using (System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(response))
                    {
                        if (document.RootElement.TryGetProperty(raldaDex.g[1257], out var nextPageToken) &&
                            nextPageToken.ValueKind != System.Text.Json.JsonValueKind.Null)
                            url = query.ToString() + raldaDex.g[1258] + nextPageToken.GetString();
                    }

                    // Otherwise, process the result. This is resilient to a change in the order of the data items.
                    object[,] table = raldaDex.AeVJJv.JsonDecode(response, raldaDex.g[1259], raldaDex.g[1274]);
                    if (table.GetLength(0) > 0 && table.GetLength(1) > 1)
                    {
                        // If a header is not found, its index stays 0, so that value is read from the
                        // first column.
                        int idColumn = 0, nameColumn = 0, parentColumn = 0;
                        // Look for columns.
                        for (int column = 0; column < table.GetLength(1); column++)
                        {
                            string header = (table[0, column] ?? string.Empty).ToString();
                            if (header == raldaDex.g[1260])
                                idColumn = column;
                            if (header == raldaDex.g[698])
                                nameColumn = column;
                            if (header == raldaDex.g[1261])
                                parentColumn = column;
                        }

                        // Load the file info. The columns do not have to be in a certain order.
                        for (int row = 1; row < table.GetLength(0); row++)
                        {
                            string id = (table[row, idColumn] ?? string.Empty).ToString();
                            string name = (table[row, nameColumn] ?? string.Empty).ToString();
                            // A missing parent becomes an empty string and is then treated as a root
                            // parent below.
                            string parent = (table[row, parentColumn] ?? string.Empty).ToString();
                            if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(name))
                            {
                                // Add the folder.
                                DriveItem folder = new DriveItem
                                {
                                    Name = name,
                                    MimeType = raldaDex.g[1275],   // Google's folder mime type.
                                    Parent = parent
                                };
                                folders.Add(id, folder);
                            }
                        }
                    }
                }
            }

            // Find the root. Assume that the root file has no parent (not visible to our query). Correct
            // this if it is.
            string? rootName = raldaDex.g[1264];
            string? rootId = null;
            // The keys are copied first because root entries are added to the dictionary
            // inside the next loop. Adding entries while enumerating the dictionary itself
            // would throw.
            var rootIds = new List<string>();
            var keys = new List<string>();
            foreach (string key in folders.Keys)
                keys.Add(key);

            foreach (string key in keys)
            {
                DriveItem folder = folders[key];
                // A folder whose parent is not in the list hangs off a root. Adding that
                // root entry right away means sibling folders with the same parent find it
                // and do not count as new roots.
                if (!folders.TryGetValue(folder.Parent, out _))
                {
                    // Only the first missing parent is kept as the real root id. Later
                    // orphans go under a second root entry built from fixed strings.
                    if (rootIds.Count > 0)
                    {
                        rootName = raldaDex.g[1276] + (rootIds.Count + 1).ToString();
                        rootId = raldaDex.g[651];
                    }
                    else
                    {
                        rootId = folder.Parent;
                        rootIds.Add(rootId);
                    }

                    DriveItem rootFolder = new DriveItem
                    {
                        Name = rootName,
                        MimeType = raldaDex.g[1275],
                        Parent = rootId
                    };
                    // Root entries are added only to the dictionary, not to the copied key
                    // list, so they are never checked as orphans themselves.
                    folders.Add(rootId, rootFolder);
                }
            }

            return folders;
        }

        /// <summary>
        /// Create a new sub folder on a Google Drive account.
        /// </summary>
        /// <param name="accountAlias">An alias for the Google Drive account.</param>
        /// <param name="parentId">Parent of the new sub folder. If the value is empty, null or the root id, the parent will be the root file for the account.</param>
        /// <param name="folderName">The name of the new sub folder.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>Null on success or if a cancel was requested, the failed response on failure, or an error message if authorization fails.</returns> 
        internal static async System.Threading.Tasks.Task<string> CreateFolder(string accountAlias, string parentId, string folderName,
            System.Threading.CancellationTokenSource cts)
        {
            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested)
                return null;

            string? result = null;
            Dictionary<string, string> folders = new Dictionary<string, string>();

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
                return raldaDex.g[1265] + raldaDex.MessageSeparator + accountAlias;  // No access token.

            // Build the query parameter. The parent property is an array of folder IDs, but only one folder ID is required.
            string? body = "{\"name\":\"" + System.Text.Json.JsonEncodedText.Encode(folderName ?? string.Empty).ToString() + "\"";
            // When the parent is empty or the root marker, the parents property is left out and
            // Drive places the new item in the account's root.
            if (!string.IsNullOrEmpty(parentId) && parentId != raldaDex.g[1264])
                body += ",\"parents\":[\"" + parentId + "\"]";
            body += ",\"mimeType\":\"application/vnd.google-apps.folder\"}";

            // Build the query string.
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1277]);    // API query string for creating a file or folder.

            // Query Drive.
            result = await raldaDex.SendRequestAsync("POST", query.ToString(), accessToken, null,
                "application/json", body, true, 100, raldaDex.g[1278], cts).ConfigureAwait(false);
            // A non-empty response that does not start with '!' counts as success.
            if (!string.IsNullOrEmpty(result) && !result.StartsWith('!'))
            {
                // Otherwise, process the result. This is resilient to a change in the order of the data items.
                object[,] table = raldaDex.AeVJJv.JsonDecode(result, raldaDex.g[1259], raldaDex.g[1270]);

                // The returned value is supposed to include the file ID.
                if (table.GetLength(0) > 0 && table.GetLength(1) > 1)
                {
                    int idColumn = 0, nameColumn = 0;
                    // Look for columns.
                    for (int column = 0; column < table.GetLength(1); column++)
                    {
                        string header = (table[0, column] ?? string.Empty).ToString();
                        if (header == raldaDex.g[1260])
                            idColumn = column;
                        if (header == raldaDex.g[698])
                            nameColumn = column;
                    }

                    // Load the file info. The columns do not have to be in a certain order.
                    for (int row = 1; row < table.GetLength(0); row++)
                    {
                        string id = (table[row, idColumn] ?? string.Empty).ToString();
                        string name = (table[row, nameColumn] ?? string.Empty).ToString();
                        if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(name))
                            folders.Add(id, name);
                    }
                }
                // On success null is returned. On failure the raw response from the request, or
                // null if it was empty, goes back to the caller.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Copy a file to a new file.
        /// </summary>
        /// <param name="accountAlias">An alias for the Google Drive account.</param>
        /// <param name="sourceFileId">The origin file ID.</param>
        /// <param name="parentId">Parent of the new file. If the value is empty or null, the parent will be the root file for the account.</param>
        /// <param name="newName">Name of the new file.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>The response on success, an error message if authorization fails or the response is empty, or null on failure or if a cancel was requested.</returns> 
        internal static async System.Threading.Tasks.Task<string> CopyFile(string accountAlias, string sourceFileId, string parentId, string newName,
            System.Threading.CancellationTokenSource cts)
        {
            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested)
                return null;

            // If no parent is specified, use the root.
            if (string.IsNullOrEmpty(parentId))
                parentId = raldaDex.g[1264];  // Root file ID.

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
                return raldaDex.g[1265] + raldaDex.MessageSeparator + accountAlias;  // No access token.

            // Build the query string.
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1279]);   // API query string for copying a file.
            query.Append(sourceFileId).Append(raldaDex.g[1280]); // Create a new file from the original.
            query.Append(raldaDex.g[1255] + raldaDex.Aek8kK5y);  // Generate an error message on failure.

            // Build the parameter string.
            StringBuilder parameters = new StringBuilder();
            parameters.Append(raldaDex.g[217]);
            // The new name is escaped for JSON and the parent id is placed between quotes as given.
            parameters.Append("\"name\":\"").Append(System.Text.Json.JsonEncodedText.Encode(newName ?? string.Empty).ToString()).Append("\",");
            parameters.Append("\"parents\":[\"").Append(parentId).Append("\"],");
            parameters.Append(raldaDex.g[219]);

            // Query Drive.
            string? response = await raldaDex.SendRequestAsync("POST", query.ToString(), accessToken, null,
                "application/json", parameters.ToString(), true, 100, raldaDex.g[1281], cts).ConfigureAwait(false);
            // An empty response gets a fixed message, a non-error response is returned whole, and
            // an error response becomes null. A null result therefore means Drive reported an
            // error, or that a cancel was requested before any call.
            if (string.IsNullOrEmpty(response))
                return raldaDex.g[1282];  // Something is wrong with the file we are copying.
            if (!response.StartsWith('!'))
            {
                // Return the response on success.
                return response;
            }

            // An error was returned.
            return null;
        }

        /// <summary>
        /// Create a new spreadsheet on a Google Drive account.
        /// </summary>
        /// <param name="accountAlias">An alias for the Google Drive account.</param>
        /// <param name="parentId">Parent of the new spreadsheet. If the value is empty, null or the root id, the parent will be the root file for the account.</param>
        /// <param name="spreadsheetName">The name of the new spreadsheet.</param>
        /// <param name="cts">Cancellation token.</param>
        /// <returns>The string ID of the new spreadsheet on success, the response on failure, an error message if authorization fails, or null if a cancel was requested.</returns> 
        internal static async System.Threading.Tasks.Task<string> CreateSpreadsheet(string accountAlias, string parentId, string spreadsheetName,
            System.Threading.CancellationTokenSource cts)
        {
            // If a cancel was requested, exit.
            if (cts.IsCancellationRequested)
                return null;

            string? result = null;

            // Get a valid token.
            string accessToken = await GoogleAccountStore.GetTokenAsync(accountAlias, false, cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
                return raldaDex.g[1265] + raldaDex.MessageSeparator + accountAlias;  // No access token.

            // Build the query parameter. The parent property is an array of folder IDs, but only one folder ID is required.
            string body = "{\"name\":\"" + System.Text.Json.JsonEncodedText.Encode(spreadsheetName ?? string.Empty).ToString() + "\"";
            // As in CreateFolder, an empty parent or the root marker leaves out parents, so the
            // spreadsheet goes to the root.
            if (!string.IsNullOrEmpty(parentId) && parentId != raldaDex.g[1264])
                body += ",\"parents\":[\"" + parentId + "\"]";
            body += ",\"mimeType\":\"application/vnd.google-apps.spreadsheet\"}";

            // Build the query string.
            StringBuilder query = new StringBuilder();
            query.Append(raldaDex.g[1277]); // API query string for creating a file or folder.

            // Query Drive.
            result = await raldaDex.SendRequestAsync("POST", query.ToString(), accessToken, null, "application/json", 
                body, true, 100, raldaDex.g[1283], cts).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(result) && !result.StartsWith('!'))
            {
                // Otherwise, process the result. This is resilient to a change in the order of the data items.
                object[,] table = raldaDex.AeVJJv.JsonDecode(result, raldaDex.g[324], raldaDex.g[1270]);

                // The returned value is supposed to include the file ID.
                if (table.GetLength(0) > 0 && table.GetLength(1) > 1)
                {
                    // If no id header is found, null is returned even though the spreadsheet was
                    // created.
                    string spreadsheetId = null;
                    for (int column = 0; column < table.GetLength(1); column++)
                    {
                        if ((table[0, column] ?? string.Empty).ToString() == raldaDex.g[1260])
                            spreadsheetId = table[1, column].ToString();
                    }

                    return spreadsheetId;
                }
            }

            // This is reached only when the call failed or the response held no usable table. It
            // returns the raw response, which is an error text starting with '!', or an empty or
            // null value.
            return result;
        }
    }
}
