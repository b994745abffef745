namespace PririTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Security;
    using System.Text;
    using System.Text.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using MimeKit;

    public partial class AeKy5gY : INotifyPropertyChanged
    {
        private string AekxkJ(List<string> sortConditions, int conditionIndex, List<int> groupRows, aeTable table, ref List<int> sortedRows)
        {
            if (conditionIndex >= sortConditions.Count)
            {
                // Last condition in the composite group sort.
                // Now do the main output sort
                groupRows ??= Enumerable.Range(0, table.AekXg1x).ToList();
                if (groupRows != null && groupRows.Count > 0)
                {
                    groupRows.Sort();
                    sortedRows.AddRange(groupRows);
                }

                return null;
            }

            string condition = sortConditions[conditionIndex] == null ? string.Empty : sortConditions[conditionIndex];
            if (string.IsNullOrEmpty(condition))
            {
                return AekxkJ(sortConditions, conditionIndex + 1, groupRows ?? Enumerable.Range(0, table.AekXg1x).ToList(), table, ref sortedRows);
            }

            if (condition.EndsWith(' ' + "♦"))
            {
                condition = condition + " ";
            }

            bool isGlobalColumn = false;
            bool caseSensitive = false;
            string columnName = string.Empty;
            string sortType = string.Empty;
            bool ascending = false;
            string[] conditionParts = condition.Split(new string[] { aeCore.AeKbGq }, StringSplitOptions.None);

            if (conditionParts.Length > 4)
            {
                isGlobalColumn = true;
                caseSensitive = true;
            }
            else if (conditionParts.Length > 3 && conditionParts[3] == aeCore.g[902])
            {
                isGlobalColumn = true;
                caseSensitive = false;
            }
            else if (conditionParts.Length > 3 && conditionParts[3] == aeCore.g[959])
            {
                isGlobalColumn = false;
                caseSensitive = true;
            }
            else
            {
                isGlobalColumn = false;
                caseSensitive = false;
            }

            if (conditionParts.Length > 2)
            {
                columnName = conditionParts[0];
                sortType = conditionParts[1];
                ascending = conditionParts[2].StartsWith(aeCore.g[960], StringComparison.OrdinalIgnoreCase);
            }

            int columnIndex = -1;
            if (isGlobalColumn)
            {
                columnIndex = aeCore.AeXzj0y(columnName);
            }
            else
            {
                int columnCount = table.Ae3j9bbx.Count;
                for (int index = 0; index < columnCount; index++)
                {
                    if (table.Ae7kjqQ(index).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    {
                        columnIndex = index;
                        break;
                    }
                }
            }

            if (columnIndex == -1)
            {
                return aeCore.g[961] + aeCore.AeKbGq + columnName;
            }

            var columnType = table.Aex4jKZ(columnIndex);
            var sortedIndexes = new List<int>();
            var stringValues = Array.Empty<string>();
            var intValues = Array.Empty<int>();
            var doubleValues = Array.Empty<double?>();
            int valueKind = 0;
            if (columnType == 1)
            {
                if (sortType.Equals(aeCore.g[901], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (groupRows == null)
                    {
                        stringValues = (string[])table.Aex4jKy(columnIndex).Clone();
                    }
                    else
                    {
                        stringValues = table.AeQ6bqz(columnIndex, groupRows);
                    }

                    var valueCount = stringValues.Length;
                    if (!caseSensitive)
                    {
                        for (int index = 0; index < valueCount; index++)
                        {
                            if (stringValues[index] != null)
                            {
                                stringValues[index] = stringValues[index].ToLowerInvariant();
                            }
                        }
                    }

                    sortedIndexes = Ae2kGvZ(ref stringValues, ascending);
                }
                else if (sortType.Equals(aeCore.g[962], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 4;
                    if (groupRows == null)
                    {
                        intValues = (int[])table.AeQQk5b(columnIndex).Clone();
                    }
                    else
                    {
                        intValues = table.Ae7x3vv(columnIndex, groupRows);
                    }

                    sortedIndexes = Ae2kGvZ(ref intValues, ascending);
                }
                else if (sortType.Equals(aeCore.g[963], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (groupRows == null)
                    {
                        stringValues = (string[])table.Aex4jKy(columnIndex).Clone();
                    }
                    else
                    {
                        stringValues = table.AeQ6bqz(columnIndex, groupRows);
                    }

                    var valueCount = stringValues.Length;
                    for (int index = 0; index < valueCount; index++)
                    {
                        string value = stringValues[index];
                        if (value != null && value.Contains('@'))
                        {
                            if (caseSensitive)
                            {
                                stringValues[index] = value.Substring(value.IndexOf('@'), value.Length - value.IndexOf('@'));
                            }
                            else
                            {
                                stringValues[index] = value.Substring(value.IndexOf('@'), value.Length - value.IndexOf('@')).ToLowerInvariant();
                            }
                        }
                        else if (value == null || caseSensitive)
                        {
                            stringValues[index] = value;
                        }
                        else
                        {
                            stringValues[index] = value.ToLowerInvariant();
                        }
                    }

                    sortedIndexes = Ae2kGvZ(ref stringValues, ascending);
                }
                else if (sortType.Equals(aeCore.g[964], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 2;
                    if (groupRows == null)
                    {
                        doubleValues = (double?[])table.Aejq4yj(columnIndex).Clone();
                    }
                    else
                    {
                        doubleValues = table.Aew7wv(columnIndex, groupRows);
                    }

                    sortedIndexes = Ae2kGvZ(ref doubleValues, ascending);
                }
            }
            else if (columnType == 2)
            {
                valueKind = 2;
                if (groupRows == null)
                {
                    doubleValues = (double?[])table.Ae6jvbz(columnIndex).Clone();
                }
                else
                {
                    doubleValues = table.AeqQv6q(columnIndex, groupRows);
                }

                sortedIndexes = Ae2kGvZ(ref doubleValues, ascending);
            }
            else if (columnType == 3)
            {
                valueKind = 2;
                if (groupRows == null)
                {
                    doubleValues = (double?[])table.Aejq4yj(columnIndex).Clone();
                }
                else
                {
                    doubleValues = table.Aew7wv(columnIndex, groupRows);
                }

                sortedIndexes = Ae2kGvZ(ref doubleValues, ascending);
            }
            else
            {
                valueKind = 1;
                if (groupRows == null)
                {
                    stringValues = (string[])table.Aex4jKy(columnIndex).Clone();
                }
                else
                {
                    stringValues = table.AeQ6bqz(columnIndex, groupRows);
                }

                sortedIndexes = Ae2kGvZ(ref stringValues, ascending);
            }

            var tiedRows = new List<int>();
            for (int index = 0; index < sortedIndexes.Count; index++)
            {
                bool isTied = false;
                if (index < sortedIndexes.Count - 1)
                {
                    if (valueKind == 1)
                    {
                        if (stringValues[index] == stringValues[index + 1])
                        {
                            isTied = true;
                        }
                    }
                    else if (valueKind == 2)
                    {
                        if (doubleValues[index] == doubleValues[index + 1])
                        {
                            isTied = true;
                        }
                    }
                    else if (valueKind == 4)
                    {
                        if (intValues[index] == intValues[index + 1])
                        {
                            isTied = true;
                        }
                    }
                }

                if (isTied)
                {
                    if (groupRows == null)
                    {
                        tiedRows.Add(sortedIndexes[index]);
                    }
                    else
                    {
                        tiedRows.Add(groupRows[sortedIndexes[index]]);
                    }
                }
                else if (tiedRows.Count > 0)
                {
                    if (groupRows == null)
                    {
                        tiedRows.Add(sortedIndexes[index]);
                    }
                    else
                    {
                        tiedRows.Add(groupRows[sortedIndexes[index]]);
                    }

                    var error = AekxkJ(sortConditions, conditionIndex + 1, tiedRows, table, ref sortedRows);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return error;
                    }

                    tiedRows = new List<int>();
                }
                else
                {
                    if (groupRows == null)
                    {
                        sortedRows.Add(sortedIndexes[index]);
                    }
                    else
                    {
                        sortedRows.Add(groupRows[sortedIndexes[index]]);
                    }
                }
            }

            return null;
        }

        // ============================== Heap Sort =============================

        private List<int> Ae2kGvZ<T>(ref T[] values, bool ascending)
        {
            int count = values.GetLength(0);

            // Initial index of the target array for a parallel target array of calls.
            var indexes = new int[count];
            for (int index = 0; index < count; index++)
            {
                indexes[index] = index;
            }

            // Build a heap from the binary tree.
            for (int root = (count / 2) - 1; root >= 0; root--)
            {
                // Start at branches with leafs.
                AeJ3v1bB(root, count, ref values, ref indexes, ascending);
            }

            // Sort the array in place.
            // Base case of this logic:
            // where one element is left to sort.
            for (int n = count - 1; n >= 1; n--)
            {
                // Move current root to end.
                AeXVkK(0, n, ref values, ref indexes);

                // Call max Heapify on the reduced heap.
                AeJ3v1bB(0, n, ref values, ref indexes, ascending);
            }

            return indexes.ToList();
        }

        private void AeJ3v1bB<T>(int root, int heapSize, ref T[] values, ref int[] indexes, bool ascending)
        {
            int largest;

            // Get the child values.
            int left = (2 * root) + 1;
            int right = left + 1;

            // While the left child is within the heap.
            while (left < heapSize)
            {
                try
                {
                    // Root must be largest.
                    if (right >= heapSize)
                    {
                        // Only the left child is available to compare.
                        largest = left;
                    }
                    else if (Aex8vkX(values[right], values[left], ascending))
                    {
                        // Right child is larger.
                        // Use the lef tchild when equal.
                        largest = right;
                    }
                    else
                    {
                        // Left child is larger.
                        largest = left;
                    }

                    if (Aex8vkX(values[largest], values[root], ascending))
                    {
                        // If the max index child is larger than the root.

                        // Swap the root with the larger child.
                        AeXVkK(root, largest, ref values, ref indexes);

                        // Move to the child.
                        root = largest;

                        // Get the child values.
                        left = (2 * root) + 1;
                        right = left + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                }
            }
        }

        private bool Aex8vkX<T>(T left, T right, bool ascending)
        {
            // This is designed to handle the possibility that the compared value types may be null.
            // That takes some extra code.

            if (left == null)
            {
                // Left is null.
                return true;
            }
            else if (right == null)
            {
                // Right is null.
                return false;
            }

            // Use default comparer when neither value is null.
            int CompareResult = Comparer<T>.Default.Compare(left, right);

            if (ascending)
            {
                if (CompareResult > 0)
                {
                    return true;
                }

                return false;
            }
            else
            {
                if (CompareResult < 0)
                {
                    return true;
                }

                return false;
            }
        }

        // https://social.msdn.microsoft.com/Forums/vstudio/en-US/1ff16e57-2f86-44d1-97d2-8c635ac3b5c1/no-implicit-reference-conversion-exists-from-fr-null-to-mailkitmimemessage?forum=csharpgeneral
        internal static async Task<string> AeyzZ(string accessToken, string fromAddress, List<string> recipients, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            try
            {
                using MailMessage message = new MailMessage();
                message.From = new MailAddress(fromAddress);

                // Recipients.
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient.Trim()))
                    {
                        message.To.Add(recipient);
                    }
                }

                // BCC recipients.
                if (!string.IsNullOrEmpty(bccAddress))
                {
                    message.Bcc.Add(bccAddress);
                }

                message.Subject = subject;
                message.Body = body;
                if (isHtml)
                {
                    message.IsBodyHtml = true;
                }

                // Attachment.
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    Attachment attachment = new Attachment(attachmentPath);
                    var disposition = attachment.ContentDisposition;
                    disposition.CreationDate = aeCore.AeQGwg(attachmentPath);
                    disposition.ModificationDate = aeCore.Ae5q6yg2y(attachmentPath);
                    disposition.ReadDate = aeCore.Ae8qVGV(attachmentPath);
                    disposition.FileName = aeCore.AeqGgZ(attachmentPath);
                    disposition.Size = aeCore.AeX3w2kZ(attachmentPath);
                    disposition.DispositionType = "attachment";
                    message.Attachments.Add(attachment);
                }

                // Prepare raw MIME content for POST.
                var mimeMessage = MimeMessage.CreateFromMailMessage(message);
                var content = aeCore.g[965] + mimeMessage.ToString();
                string url = aeCore.g[966];
                string response = await aeCore.AekvbW("POST", url, accessToken, null, aeCore.g[967], content, true, 100, cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }

                return response != null ? (response.StartsWith('!') && !string.IsNullOrEmpty(response) && response.StartsWith('!') ? response.Length > 200 ? response.Substring(0, 200) : response : null) : null;

            }
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[968] + aeCore.AeKbGq + ex?.Message;
            }
        }

        // https://learn.microsoft.com/en-us/graph/api/user-sendmail?view=graph-rest-1.0&tabs=http
        // https://stackoverflow.com/questions/42110370/converting-mailmessage-to-jsonn
        internal static async Task<string> AeqqB(string accessToken, string fromAddress, List<string> recipients, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            try
            {
                if (!aeCore.Aek4jzK(attachmentPath))
                {
                    return aeCore.g[969];
                }

                var base64Attachment = Convert.ToBase64String(File.ReadAllBytes(attachmentPath));
                var json = new StringBuilder();
                json.Append("{\"message\": {");
                json.Append("\"subject\": \"" + JsonEncodedText.Encode(subject ?? string.Empty).ToString());
                json.Append("\", ");
                json.Append("\"body\": {");
                if (isHtml)
                {
                    json.Append("\"contentType\": \"html\",");
                }
                else
                {
                    json.Append("\"contentType\": \"text\",");
                }

                json.Append("\"content\": \"");
                // Escape the body content
                json.Append(JsonEncodedText.Encode(body).ToString());
                json.Append("\"},");
                json.Append("\"toRecipients\": [");
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        json.Append("{\"emailAddress\": {");
                        json.Append("\"address\": \"" + JsonEncodedText.Encode(recipient).ToString());
                        json.Append("\"}");
                        json.Append(aeCore.g[617]);
                    }
                }

                json.Append(aeCore.g[616]);
                if (!string.IsNullOrEmpty(bccAddress))
                {
                    json.Append("\"bccRecipients\": [");
                    json.Append("{\"emailAddress\": {");
                    json.Append("\"address\": \"" + JsonEncodedText.Encode(bccAddress).ToString());
                    json.Append("\"}");
                    json.Append('}');
                    json.Append(aeCore.g[616]);
                }

                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    json.Append("\"attachments\": [{");
                    json.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    json.Append("\"name\": \"" + aeCore.AeqGgZ(attachmentPath) + "\",");
                    if (attachmentPath.ToLower().EndsWith(aeCore.g[970]))
                    {
                        json.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        json.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }

                    json.Append("\"contentBytes\": \"" + base64Attachment);
                    json.Append('"');
                    json.Append(aeCore.g[220]);
                }

                json.Append(aeCore.g[223]);
                string url = aeCore.g[971];
                string response = await aeCore.AekvbW("POST", url, accessToken, null, "application/json", json.ToString(), true, 100, cts).ConfigureAwait(false);

                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }

                return response != null ? (response.StartsWith('!') && !string.IsNullOrEmpty(response) && response.StartsWith('!') ? response.Length > 200 ? response.Substring(0, 200) : response : null) : null;

            }
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[972] + aeCore.AeKbGq + ex?.Message;
            }
        }

        internal static async Task<string> Ae5bG6g(string smtpHost, string fromAddress, string subject, string body, string isHtml, string fromDisplayName, List<string> recipients, bool sendCopyToSelf, string attachmentPath, string ignoreCertificateErrors, int port, string authentication, string userName, string password, CancellationTokenSource cts)
        {
            string error = null;

            try
            {
                using (MailMessage message = new MailMessage())
                {
                    using (SmtpClient client = new SmtpClient(smtpHost))
                    {
                        message.From = new MailAddress(fromAddress, fromDisplayName);
                        foreach (string recipient in recipients)
                        {
                            message.To.Add(recipient);
                        }

                        // send a copy to oneself
                        if (sendCopyToSelf)
                        {
                            message.Bcc.Add(fromAddress);
                        }

                        message.Subject = subject;
                        message.Body = body;

                        if (isHtml == "true")
                        {
                            message.IsBodyHtml = true;
                        }

                        Attachment attachment = new Attachment(attachmentPath);
                        var disposition = attachment.ContentDisposition;
                        disposition.CreationDate = aeCore.AeQGwg(attachmentPath);
                        disposition.ModificationDate = aeCore.Ae5q6yg2y(attachmentPath);
                        disposition.ReadDate = aeCore.Ae8qVGV(attachmentPath);
                        disposition.FileName = aeCore.AeqGgZ(attachmentPath);
                        disposition.Size = aeCore.AeX3w2kZ(attachmentPath);
                        disposition.DispositionType = "attachment";
                        message.Attachments.Add(attachment);

                        client.Port = port;

                        RemoteCertificateValidationCallback acceptServerCertificate = null;

                        // if not 25 = true
                        if (port > 25)
                        {
                            client.EnableSsl = true;
                            if (ignoreCertificateErrors == "true")
                            {
                                acceptServerCertificate = (sender, certificate, chain, sslPolicyErrors) => true;
                            }
                        }

                        // credentials
                        if (!string.IsNullOrEmpty(authentication))
                        {
                            client.Credentials = new NetworkCredential(userName, password);
                        }

                        if (acceptServerCertificate != null)
                        {
                            ServicePointManager.ServerCertificateValidationCallback += acceptServerCertificate;
                        }

                        try
                        {
                            await client.SendMailAsync(message, cts.Token);
                        }
                        finally
                        {
                            if (acceptServerCertificate != null)
                            {
                                ServicePointManager.ServerCertificateValidationCallback -= acceptServerCertificate;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = "!Exception " + aeCore.g[973] + ex?.Message;
            }

            return error;
        }

        public string AejKgx
        {
            get
            {
                return string.IsNullOrEmpty(aeCore.AeXyjY) ? aeCore.AeK2x2g0g : aeCore.AeXyjY;
            }
        }

        // ============================ Recursive Json Process ============================
        public static List<(string Name, string Value)> Ae1qJ1wq(JsonDocument Aek2wg6z, List<string> AeK9jZq)
        {
            // https://stackoverflow.com/questions/47324191/c-sharp-net-find-all-json-nodes-name
            List<(string Name, string Value)> results = new List<(string Name, string Value)>();

            Aex4zB0v(Aek2wg6z.RootElement, AeK9jZq, results);

            return results;
        }

        private static void Aex4zB0v(JsonElement element, List<string> propertyNames, List<(string Name, string Value)> results)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    foreach (var property in element.EnumerateObject())
                    {
                        if (propertyNames.Contains(property.Name?.ToLower()))
                        {
                            switch (property.Value.ValueKind)
                            {
                                case JsonValueKind.Null:
                                    break;
                                case JsonValueKind.Array:
                                    foreach (var item in property.Value.EnumerateArray())
                                    {
                                        if (item.ValueKind == JsonValueKind.String)
                                        {
                                            results.Add((property.Name, item.GetString()));
                                        }
                                    }

                                    break;
                                case JsonValueKind.String:
                                    results.Add((property.Name, property.Value.GetString()));
                                    break;
                                case JsonValueKind.Number:
                                    results.Add((property.Name, property.Value.ToString()));
                                    break;
                                case JsonValueKind.True:
                                case JsonValueKind.False:
                                    results.Add((property.Name, property.Value.GetBoolean().ToString()));
                                    break;
                                default:
                                    results.Add((property.Name, property.Value.GetRawText()));
                                    break;
                            }
                        }

                        Aex4zB0v(property.Value, propertyNames, results);
                    }

                    break;
                case JsonValueKind.Array:
                    foreach (var item in element.EnumerateArray())
                    {
                        Aex4zB0v(item, propertyNames, results);
                    }

                    break;
            }
        }

        public async Task<string> AeQ1kZB(string AeV5jJQ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (Ae0j7bb4y == null)
            {
                return await Task.FromResult<string>(null);
            }

            return await Ae0j7bb4y.AeWW5b(AeV5jJQ, cts);
        }

        public async Task<string> AeQ1kZB(string AeV5jJQ, string Ae3k7q2bZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (Ae0j7bb4y == null)
            {
                return await Task.FromResult<string>(null);
            }

            return await Ae0j7bb4y.AeWW5b(AeV5jJQ, Ae3k7q2bZ, cts);
        }

        internal void Ae5qkk(string selectedModel)
        {
            AeJ9gW.Clear();
            AeJ9gW.Add(AeX8zKw);

            var models = new List<string>();
            List<string> modelNames = Ae0j7bb4y.AeQqBK();
            foreach (string modelName in modelNames)
            {
                models.Add(modelName);
            }

            foreach (string model in models)
            {
                AeJ9gW.Add(model);
            }

            if (modelNames.Contains(selectedModel))
            {
                Aeg0q = selectedModel;
            }
            else
            {
                Aeg0q = null;
            }
        }

        public bool Ae9q5k3jz(object tag)
        {
            return true;
        }

        internal void Ae4vQb(string value)
        {
            Aex1b9g = value;
            Ae8yV = value;
            if (string.IsNullOrEmpty(value))
            {
                Ae8jw = System.Windows.Media.Brushes.Gainsboro;
                return;
            }

            if (value.StartsWith('!'))
            {
                Ae8jw = System.Windows.Media.Brushes.OrangeRed;
                aeCore.AevQbV.AeJ7b5g8b(value);
            }
            else if (value.StartsWith(aeCore.g[107]))
            {
                Ae8jw = System.Windows.Media.Brushes.LightBlue;
                aeCore.AevQbV.AeJ7b5g8b(value);
            }
            else if (value.Equals(Aev2k2kK))
            {
                Ae8jw = System.Windows.Media.Brushes.Gold;
            }
            else
            {
                Ae8jw = System.Windows.Media.Brushes.Gainsboro;
            }
        }

        private void Aej()
        {
            try
            {
                int count = AeQzX9w.Count;
                for (int index = 0; index < count; index++)
                {
                    if (AeQzX9w[index].IsSelected && index < Aeyjw)
                    {
                        AeQzX9w[index].IsSelected = false;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
