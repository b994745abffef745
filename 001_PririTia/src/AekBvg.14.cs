using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using MimeKit;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        private string AeKjQ6q(List<string> sortKeys, int level, List<int> rows, aeTable table, ref List<int> result)
        {
            if (level >= sortKeys.Count)
            {
                if (rows != null && rows.Count > 0)
                {
                    rows.Sort();
                    result.AddRange(rows);
                }
                return null;
            }
            string key = sortKeys[level] ?? string.Empty;
            if (string.IsNullOrEmpty(key))
            {
                return AeKjQ6q(sortKeys, level + 1, rows ?? Enumerable.Range(0, table.AekJbq).ToList(), table, ref result);
            }
            if (key.EndsWith(char.ToString(' ') + "♦"))
            {
                key += " ";
            }
            bool globalColumn = false;
            bool caseSensitive = false;
            string columnName = string.Empty;
            string sortType = string.Empty;
            bool descending = false;
            string[] parts = key.Split(new string[] { aeCore.AekvV7k }, System.StringSplitOptions.None);
            if (parts.Length > 4)
            {
                globalColumn = true;
                caseSensitive = true;
            }
            else if (parts.Length > 3 && parts[3] == aeCore.g[874])
            {
                globalColumn = true;
                caseSensitive = false;
            }
            else if (parts.Length > 3 && parts[3] == aeCore.g[931])
            {
                globalColumn = false;
                caseSensitive = true;
            }
            else
            {
                globalColumn = false;
                caseSensitive = false;
            }
            if (parts.Length > 2)
            {
                columnName = parts[0];
                sortType = parts[1];
                descending = parts[2].StartsWith(aeCore.g[932], System.StringComparison.OrdinalIgnoreCase);
            }
            int column = -1;
            if (globalColumn)
            {
                column = aeCore.AeJgjW(columnName);
            }
            else
            {
                int columnCount = table.AeJVy7y.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    if (table.AeKz7w7y(i).Equals(columnName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        column = i;
                        break;
                    }
                }
            }
            if (column == -1)
            {
                return aeCore.g[648] + aeCore.AekvV7k + columnName;
            }
            int columnType = table.AeX9qxY(column);
            List<int> order = new List<int>();
            string[] texts = new string[0];
            int[] integers = new int[0];
            double?[] numbers = new double?[0];
            int kind = 0;
            if (columnType == 1)
            {
                if (sortType.Equals(aeCore.g[873], System.StringComparison.OrdinalIgnoreCase))
                {
                    kind = 1;
                    if (rows == null)
                    {
                        texts = (string[])table.Aexqkk(column).Clone();
                    }
                    else
                    {
                        texts = table.AeqVv4k(column, rows);
                    }
                    int count = texts.Length;
                    if (!caseSensitive)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (texts[i] != null)
                            {
                                texts[i] = texts[i].ToLowerInvariant();
                            }
                        }
                    }
                    order = Aek1w7zY<string>(ref texts, descending);
                }
                else if (sortType.Equals(aeCore.g[933], System.StringComparison.OrdinalIgnoreCase))
                {
                    kind = 4;
                    if (rows == null)
                    {
                        integers = (int[])table.AeQQZb(column).Clone();
                    }
                    else
                    {
                        integers = table.AexK3q(column, rows);
                    }
                    order = Aek1w7zY<int>(ref integers, descending);
                }
                else if (sortType.Equals(aeCore.g[934], System.StringComparison.OrdinalIgnoreCase))
                {
                    kind = 1;
                    if (rows == null)
                    {
                        texts = (string[])table.Aexqkk(column).Clone();
                    }
                    else
                    {
                        texts = table.AeqVv4k(column, rows);
                    }
                    int count = texts.Length;
                    for (int i = 0; i < count; i++)
                    {
                        string text = texts[i];
                        if (text != null)
                        {
                            if (text.Contains('@'))
                            {
                                if (caseSensitive)
                                {
                                    texts[i] = text.Substring(text.IndexOf('@'), text.Length - text.IndexOf('@'));
                                }
                                else
                                {
                                    texts[i] = text.Substring(text.IndexOf('@'), text.Length - text.IndexOf('@')).ToLowerInvariant();
                                }
                            }
                            else
                            {
                                if (caseSensitive)
                                {
                                    texts[i] = text;
                                }
                                else
                                {
                                    texts[i] = text.ToLowerInvariant();
                                }
                            }
                        }
                    }
                    order = Aek1w7zY<string>(ref texts, descending);
                }
                else if (sortType.Equals(aeCore.g[935], System.StringComparison.OrdinalIgnoreCase))
                {
                    kind = 2;
                    if (rows == null)
                    {
                        numbers = (double?[])table.Ae0jQzW(column).Clone();
                    }
                    else
                    {
                        numbers = table.AeW3vb(column, rows);
                    }
                    order = Aek1w7zY<double?>(ref numbers, descending);
                }
            }
            else if (columnType == 2)
            {
                kind = 2;
                if (rows == null)
                {
                    numbers = (double?[])table.Aejkwj(column).Clone();
                }
                else
                {
                    numbers = table.Ae8qQ0q1q(column, rows);
                }
                order = Aek1w7zY<double?>(ref numbers, descending);
            }
            else if (columnType == 3)
            {
                kind = 2;
                if (rows == null)
                {
                    numbers = (double?[])table.Ae0jQzW(column).Clone();
                }
                else
                {
                    numbers = table.AeW3vb(column, rows);
                }
                order = Aek1w7zY<double?>(ref numbers, descending);
            }
            else
            {
                kind = 1;
                if (rows == null)
                {
                    texts = (string[])table.Aexqkk(column).Clone();
                }
                else
                {
                    texts = table.AeqVv4k(column, rows);
                }
                order = Aek1w7zY<string>(ref texts, descending);
            }
            List<int> group = new List<int>();
            for (int i = 0; i < order.Count; i++)
            {
                bool sameAsNext = false;
                if (i < order.Count - 1)
                {
                    if (kind == 1)
                    {
                        if (texts[i] == texts[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (kind == 2)
                    {
                        double? current = numbers[i];
                        double? next = numbers[i + 1];
                        if (current.GetValueOrDefault() == next.GetValueOrDefault() & current.HasValue == next.HasValue)
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (kind == 4)
                    {
                        int current = integers[i];
                        int next = integers[i + 1];
                        if (current == next)
                        {
                            sameAsNext = true;
                        }
                    }
                }
                if (sameAsNext)
                {
                    if (rows == null)
                    {
                        group.Add(order[i]);
                    }
                    else
                    {
                        group.Add(rows[order[i]]);
                    }
                }
                else
                {
                    if (group.Count > 0)
                    {
                        if (rows == null)
                        {
                            group.Add(order[i]);
                        }
                        else
                        {
                            group.Add(rows[order[i]]);
                        }
                        string error = AeKjQ6q(sortKeys, level + 1, group, table, ref result);
                        if (!string.IsNullOrEmpty(error))
                        {
                            return error;
                        }
                        group = new List<int>();
                    }
                    else
                    {
                        if (rows == null)
                        {
                            result.Add(order[i]);
                        }
                        else
                        {
                            result.Add(rows[order[i]]);
                        }
                    }
                }
            }
            return null;
        }
        private List<int> Aek1w7zY<T>(ref T[] values, bool descending)
        {
            int count = values.GetLength(0);
            int[] indexes = new int[count];
            for (int i = 0; i < count; i++)
            {
                indexes[i] = i;
            }
            for (int start = count / 2 - 1; start >= 0; start--)
            {
                AeJKWb(start, count, ref values, ref indexes, descending);
            }
            for (int end = count - 1; end >= 1; end--)
            {
                Ae5xKXg(0, end, ref values, ref indexes);
                AeJKWb(0, end, ref values, ref indexes, descending);
            }
            return indexes.ToList();
        }
        private void AeJKWb<T>(int root, int size, ref T[] values, ref int[] indexes, bool descending)
        {
            int child;
            int left = root * 2 + 1;
            int right = left + 1;
            while (true)
            {
                try
                {
                    if (left >= size)
                    {
                        break;
                    }
                    if (right >= size)
                    {
                        child = left;
                    }
                    else if (Aexk2x0w(values[right], values[left], descending))
                    {
                        child = right;
                    }
                    else
                    {
                        child = left;
                    }
                    if (Aexk2x0w(values[child], values[root], descending))
                    {
                        Ae5xKXg(root, child, ref values, ref indexes);
                        root = child;
                        left = child * 2 + 1;
                        right = left + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                { }
            }
        }
        private bool Aexk2x0w<T>(T first, T second, bool descending)
        {
            if (first == null)
            {
                return true;
            }
            if (second == null)
            {
                return false;
            }
            int comparison = System.Collections.Generic.Comparer<T>.Default.Compare(first, second);
            if (descending)
            {
                if (comparison > 0)
                {
                    return true;
                }
                return false;
            }
            if (comparison < 0)
            {
                return true;
            }
            return false;
        }
        internal static async Task<string> AeBYY(string token, string sender, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            try
            {
                using MailMessage message = new MailMessage();
                message.From = new MailAddress(sender);
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient.Trim()))
                    {
                        message.To.Add(recipient);
                    }
                }
                if (!string.IsNullOrEmpty(bcc))
                {
                    message.Bcc.Add(bcc);
                }
                message.Subject = subject;
                message.Body = body;
                if (isHtml)
                {
                    message.IsBodyHtml = true;
                }
                Attachment attachment = new Attachment(attachmentPath);
                System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = aeCore.Aeq7g8jy(attachmentPath);
                disposition.ModificationDate = aeCore.AeQ6y8x8g(attachmentPath);
                disposition.ReadDate = aeCore.AeqVKz(attachmentPath);
                disposition.FileName = aeCore.AeQG5j8w(attachmentPath);
                disposition.Size = aeCore.Ae0x7yj0v(attachmentPath);
                disposition.DispositionType = "attachment";
                message.Attachments.Add(attachment);
                MimeMessage mime = MimeMessage.CreateFromMailMessage(message);
                string payload = aeCore.g[936] + mime.ToString();
                string url = aeCore.g[937];
                string response = await aeCore.Ae2k9k9jg(
                  "POST"
                  , url
                  , token
                  , null
                  , aeCore.g[938]
                  , payload
                  , true
                  , 100
                  , cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (response.Length > 200)
                    {
                        return response.Substring(0, 200);
                    }
                    return response;
                }
                return null;
            }
            catch (System.Exception ex){ return "!Exception " + aeCore.g[939] + aeCore.AekvV7k + ex?.Message;}
        }
        internal static async Task<string> Ae7qq9k(string token, string sender, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            try
            {
                if (!aeCore.Ae6kZw4q(attachmentPath))
                {
                    return aeCore.g[940];
                }
                string content = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(attachmentPath));
                StringBuilder json = new StringBuilder();
                json.Append("{\"message\": {");
                json.Append("\"subject\": \"").Append(System.Text.Json.JsonEncodedText.Encode(subject ?? string.Empty).ToString());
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
                json.Append(System.Text.Json.JsonEncodedText.Encode(body).ToString());
                json.Append("\"},");
                json.Append("\"toRecipients\": [");
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        json.Append("{\"emailAddress\": {");
                        json.Append("\"address\": \"").Append(System.Text.Json.JsonEncodedText.Encode(recipient).ToString());
                        json.Append("\"}");
                        json.Append(aeCore.g[941]);
                    }
                }
                json.Append(aeCore.g[601]);
                if (!string.IsNullOrEmpty(bcc))
                {
                    json.Append("\"bccRecipients\": [");
                    json.Append("{\"emailAddress\": {");
                    json.Append("\"address\": \"").Append(System.Text.Json.JsonEncodedText.Encode(bcc).ToString());
                    json.Append("\"}");
                    json.Append('}');
                    json.Append(aeCore.g[601]);
                }
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    json.Append("\"attachments\": [{");
                    json.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    json.Append("\"name\": \"").Append(aeCore.AeQG5j8w(attachmentPath));
                    json.Append("\",");
                    if (attachmentPath.ToLower().EndsWith(aeCore.g[942]))
                    {
                        json.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        json.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }
                    json.Append("\"contentBytes\": \"").Append(content);
                    json.Append('"');
                    json.Append(aeCore.g[217]);
                }
                json.Append(aeCore.g[220]);
                string url = aeCore.g[943];
                string response = await aeCore.Ae2k9k9jg(
                  "POST"
                  , url
                  , token
                  , null
                  , "application/json"
                  , json.ToString()
                  , true
                  , 100
                  , cts).ConfigureAwait(false);
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }
                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (response.Length > 200)
                    {
                        return response.Substring(0, 200);
                    }
                    return response;
                }
                return null;
            }
            catch (System.Exception ex){ return "!Exception " + aeCore.g[944] + aeCore.AekvV7k + ex?.Message;}
        }
        internal static async Task<string> AeBYB(string host, string sender, string subject, string body, string isHtml, string senderName, List<string> recipients, bool bccSender, string attachmentPath, string ignoreCertificateErrors, int port, string authentication, string userName, string password, CancellationTokenSource cts)
        {
            string err = null;
            try
            {
                using (MailMessage message = new MailMessage())
                {
                    using (SmtpClient client = new SmtpClient(host))
                    {
                        message.From = new MailAddress(sender, senderName);
                        foreach (string recipient in recipients)
                        {
                            message.To.Add(recipient);
                        }
                        if (bccSender)
                        {
                            message.Bcc.Add(sender);
                        }
                        message.Subject = subject;
                        message.Body = body;
                        if (isHtml == "true")
                        {
                            message.IsBodyHtml = true;
                        }
                        Attachment attachment = new Attachment(attachmentPath);
                        System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
                        disposition.CreationDate = aeCore.Aeq7g8jy(attachmentPath);
                        disposition.ModificationDate = aeCore.AeQ6y8x8g(attachmentPath);
                        disposition.ReadDate = aeCore.AeqVKz(attachmentPath);
                        disposition.FileName = aeCore.AeQG5j8w(attachmentPath);
                        disposition.Size = aeCore.Ae0x7yj0v(attachmentPath);
                        disposition.DispositionType = "attachment";
                        message.Attachments.Add(attachment);
                        client.Port = port;
                        RemoteCertificateValidationCallback acceptAll = null;
                        if (port > 25)
                        {
                            client.EnableSsl = true;
                            if (ignoreCertificateErrors == "true")
                            {
                                acceptAll = (object requestSender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors) => { return true; };
                            }
                        }
                        if (!string.IsNullOrEmpty(authentication))
                        {
                            client.Credentials = new NetworkCredential(userName, password);
                        }
                        if (acceptAll != null)
                        {
                            ServicePointManager.ServerCertificateValidationCallback += acceptAll;
                        }
                        try
                        {
                            await client.SendMailAsync(message, cts.Token);
                        }
                        finally
                        {
                            if (acceptAll != null)
                            {
                                ServicePointManager.ServerCertificateValidationCallback -= acceptAll;
                            }
                        }
                    }
                }
                return err;
            }
            catch (System.Exception ex){ err = "!Exception " + aeCore.g[945] + ex?.Message;}
            return err;
        }
        public string Aej6k5qg
        {
            get
            {
                if (string.IsNullOrEmpty(aeCore.Ae0xb2jq))
                {
                    return aeCore.AeK7j6by;
                }
                else
                {
                    return aeCore.Ae0xb2jq;
                }
            }
        }
        public bool Ae1qX4yj(object tag)
        {
            return true;
        }
        internal void AekGW(string value)
        {
            Ae9x5vv = value;
            Ae7yv = value;
            if (string.IsNullOrEmpty(value))
            {
                AeJw = Brushes.Gainsboro;
                return;
            }
            if (value.StartsWith(char.ToString('!')))
            {
                AeJw = Brushes.OrangeRed;
                aeCore.Ae3v9zjZ.AeJb2qz(value);
                return;
            }
            if (value.StartsWith(aeCore.g[104]))
            {
                AeJw = Brushes.LightBlue;
                aeCore.Ae3v9zjZ.AeJb2qz(value);
                return;
            }
            if (value.Equals(AeVjgB))
            {
                AeJw = Brushes.Gold;
                return;
            }
            AeJw = Brushes.Gainsboro;
        }
        internal void Ae9y2j()
        {
            try
            {
                AeQ6zz3y.Clear();
                int count = Ae6jy2gK.Count;
                for (int i = 0; i < count; i++)
                {
                    string name = Ae6jy2gK[i][0];
                    if (name.StartsWith("FUNCTION ", System.StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    AeQ6zz3y.Add(new Ae7xZ4qX(name, false, aeCore.g[108]));
                }
                if (AeQ6zz3y.Count > 0)
                {
                    AeQ6zz3y[0].IsSelected = false;
                }
            }
            catch { }
        }
        internal void Aex()
        {
            try
            {
                if (AeQ6zz3y.Count > Ae6jy2gK.Count)
                {
                    AeQ6zz3y.Clear();
                }
                int count = Ae6jy2gK.Count;
                for (int i = 0; i < count; i++)
                {
                    string name = Ae6jy2gK[i][0];
                    if (name.StartsWith("FUNCTION ", System.StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    if (AeQ6zz3y.Count <= i)
                    {
                        AeQ6zz3y.Add(new Ae7xZ4qX(name, false, aeCore.g[108]));
                    }
                    else
                    {
                        if (AeQ6zz3y[i].Name != name)
                        {
                            AeQ6zz3y[i].Name = name;
                        }
                    }
                }
            }
            catch { }
        }
        internal void Aeq2z()
        {
            try
            {
                int count = AeQ6zz3y.Count;
                for (int i = 0; i < count; i++)
                {
                    if (AeQ6zz3y[i].IsSelected)
                    {
                        AeQ6zz3y[i].IsSelected = false;
                    }
                }
            }
            catch { }
            AeZ();
        }
        private void Aej()
        {
            try
            {
                int count = AeQ6zz3y.Count;
                for (int i = 0; i < count; i++)
                {
                    if (AeQ6zz3y[i].IsSelected)
                    {
                        if (i < AeYzK)
                        {
                            AeQ6zz3y[i].IsSelected = false;
                        }
                    }
                }
            }
            catch { }
        }
        internal void AeZ()
        {
            try
            {
                bool anySelected = false;
                int count = AeQ6zz3y.Count;
                for (int i = 0; i < count; i++)
                {
                    string current = AeQ6zz3y[i].Background;
                    string color = aeCore.g[108];
                    if (AeQ6zz3y[i].IsSelected)
                    {
                        color = aeCore.g[150];
                        anySelected = true;
                    }
                    else if (i < AeYzK)
                    {
                        color = aeCore.g[151];
                    }
                    else if (i == AeYzK)
                    {
                        if (string.IsNullOrEmpty(Ae9x5vv))
                        {
                            color = aeCore.g[152];
                        }
                        else if (Ae9x5vv.StartsWith(System.Convert.ToString("!")))
                        {
                            color = aeCore.g[153];
                        }
                        else if (Ae9x5vv.StartsWith(aeCore.g[104]))
                        {
                            color = aeCore.g[154];
                        }
                        else
                        {
                            color = aeCore.g[152];
                        }
                    }
                    if (current != color)
                    {
                        AeQ6zz3y[i].Background = color;
                    }
                }
                AeX0y = anySelected;
            }
            catch { }
        }
        private int AeB()
        {
            int selected = -1;
            try
            {
                int count = AeQ6zz3y.Count;
                for (int i = 0; i < count; i++)
                {
                    if (AeQ6zz3y[i].IsSelected)
                    {
                        selected = i;
                        break;
                    }
                }
            }
            catch { }
            return selected;
        }
        public async Task<string> Aeq6x6v7g(string AeVzYk, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            if (AejV9w9q == null)
            {
                return await Task.FromResult<string>(null);
            }
            return await AejV9w9q.Ae6w4vY(AeVzYk, cts);
        }
        public async Task<string> Aeq6x6v7g(string AeVzYk, string Aek7z2xy, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            if (AejV9w9q == null)
            {
                return await Task.FromResult<string>(null);
            }
            return await AejV9w9q.Ae6w4vY(AeVzYk, Aek7z2xy, cts);
        }
        internal void Ae8q2k4q(string selectedName)
        {
            AeJ6w9w.Clear();
            AeJ6w9w.Add(AeJ6gKG);
            List<string> names = new List<string>();
            List<string> available = AejV9w9q.AeqQ9jk();
            foreach (string name in available)
            {
                names.Add(name);
            }
            foreach (string name in names)
            {
                AeJ6w9w.Add(name);
            }
            if (available.Contains(selectedName))
            {
                AeGZ = selectedName;
            }
            else
            {
                AeGZ = null;
            }
        }
    }
}
