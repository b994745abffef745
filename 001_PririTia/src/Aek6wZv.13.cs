using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.Security;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;
using Brushes = System.Windows.Media.Brushes;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        public string AejVqv
        {
            get
            {
                if (
                    string.IsNullOrEmpty(aeCore.Aex4y5xw)
                  )
                {
                    return aeCore.Ae2kk4zW;
                }
                else
                {
                    return aeCore.Aex4y5xw;
                }
            }
        }

        public async Task<string> Ae3qKQW(string input, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (AejbWx == null)
            {
                return null;
            }
            return await AejbWx.AeWWW(input, cts);
        }

        public async Task<string> Ae3qKQW(string input, string option, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (AejbWx == null)
            {
                return null;
            }
            return await AejbWx.AeWWW(input, option, cts);
        }

        internal void AeQ2kv(string selected)
        {
            Aex6zZ.Clear();
            Aex6zZ.Add(AeXZB4z);

            List<string> items = new List<string>();
            List<string> list = AejbWx.AeqqYz();
            foreach (var item in list)
            {
                items.Add(item);
            }
            foreach (var item in items)
            {
                Aex6zZ.Add(item);
            }

            if (list.Contains(selected))
            {
                AeGQ = selected;
            }
            else
            {
                AeGQ = null;
            }
        }

        public bool Aeq6kxJ(object tag)
        {
            return true;
        }

        internal void Aev5qw(string value)
        {
            AexYq = value;
            Ae5y8v = value;
            if (string.IsNullOrEmpty(value))
            {
                AejW = Brushes.Gainsboro;
            }
            else if (value.StartsWith('!'))
            {
                AejW = Brushes.OrangeRed;
                aeCore.Ae1v5qyK.Ae4jy5qj(value);
            }
            else if (value.StartsWith(aeCore.g[107]))
            {
                AejW = Brushes.LightBlue;
                aeCore.Ae1v5qyK.Ae4jy5qj(value);
            }
            else if (value.Equals(Aevk0vx))
            {
                AejW = Brushes.Gold;
            }
            else
            {
                AejW = Brushes.Gainsboro;
            }
        }

        private void Aej()
        {
            try
            {
                for (int i = 0; i < Ae2q1z4kX.Count; i++)
                {
                    if (Ae2q1z4kX[i].IsSelected)
                    {
                        if (i < AeyX3z)
                        {
                            Ae2q1z4kX[i].IsSelected = false;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        internal void Aeyj()
        {
            try
            {
                Ae2q1z4kX.Clear();
                for (int i = 0; i < Ae8jGZX.Count; i++)
                {
                    string name = Ae8jGZX[i][0];
                    if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    Ae2q1z4kX.Add(new AexqJk(name, false, aeCore.g[111]));
                }
                if (Ae2q1z4kX.Count > 0)
                {
                    Ae2q1z4kX[0].IsSelected = false;
                }
            }
            catch
            {
            }
        }

        internal void Ae2x()
        {
            try
            {
                if (Ae2q1z4kX.Count > Ae8jGZX.Count)
                {
                    Ae2q1z4kX.Clear();
                }
                for (int i = 0; i < Ae8jGZX.Count; i++)
                {
                    string name = Ae8jGZX[i][0];
                    if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }
                    if (Ae2q1z4kX.Count <= i)
                    {
                        Ae2q1z4kX.Add(new AexqJk(name, false, aeCore.g[111]));
                    }
                    else if (Ae2q1z4kX[i].Name != name)
                    {
                        Ae2q1z4kX[i].Name = name;
                    }
                }
            }
            catch
            {
            }
        }

        internal void Ae7qZ()
        {
            try
            {
                for (int i = 0; i < Ae2q1z4kX.Count; i++)
                {
                    if (Ae2q1z4kX[i].IsSelected)
                    {
                        Ae2q1z4kX[i].IsSelected = false;
                    }
                }
            }
            catch
            {
            }

            Ae8z();
        }

        internal void Ae8z()
        {
            try
            {
                bool anySelected = false;
                for (int i = 0; i < Ae2q1z4kX.Count; i++)
                {
                    string current = Ae2q1z4kX[i].Background;
                    string background = aeCore.g[111];
                    if (Ae2q1z4kX[i].IsSelected)
                    {
                        background = aeCore.g[153];
                        anySelected = true;
                    }
                    else if (i < AeyX3z)
                    {
                        background = aeCore.g[154];
                    }
                    else if (i == AeyX3z)
                    {
                        if (string.IsNullOrEmpty(AexYq))
                        {
                            background = aeCore.g[155];
                        }
                        else if (AexYq.StartsWith('!'))
                        {
                            background = aeCore.g[156];
                        }
                        else if (AexYq.StartsWith(aeCore.g[107]))
                        {
                            background = aeCore.g[157];
                        }
                        else
                        {
                            background = aeCore.g[155];
                        }
                    }
                    if (current != background)
                    {
                        Ae2q1z4kX[i].Background = background;
                    }
                }
                Aexy = anySelected;
            }
            catch
            {
            }
        }

        private int AeB()
        {
            int index = -1;
            try
            {
                for (int i = 0; i < Ae2q1z4kX.Count; i++)
                {
                    if (Ae2q1z4kX[i].IsSelected)
                    {
                        index = i;
                        break;
                    }
                }
            }
            catch
            {
            }
            return index;
        }

        private string Ae9kXV9x(List<string> sortKeys, int level,
          List<int> subset, aeTable table, ref List<int> result)
        {
            if (level >= sortKeys.Count)
            {
                subset ??= Enumerable.Range(0, table.AeKk5zj).ToList();
                if (subset != null)
                {
                    if (subset.Count > 0)
                    {
                        subset.Sort();
                        result.AddRange(subset);
                    }
                }
                return null;
            }
            string key = sortKeys[level];
            if (key == null)
            {
                key = String.Empty;
            }
            if (key.EndsWith(((char)32).ToString() + "♦"))
            {
                key = key + " ";
            }
            if (String.IsNullOrEmpty(key))
            {
                return Ae9kXV9x(sortKeys, level + 1, subset ?? Enumerable.Range(0, table.AeKk5zj).ToList(), table, ref result);
            }
            bool byGlobalIndex = false;
            bool caseSensitive = false;
            string columnName = String.Empty;
            string sortType = String.Empty;
            bool descending = false;
            string[] parts = key.Split(new string[] { aeCore.Aekbg1g },
              StringSplitOptions.None);
            if (parts.Length > 4)
            {
                byGlobalIndex = true;
                caseSensitive = true;
            }
            else if (parts.Length > 3 && parts[3] == aeCore.g[884])
            {
                byGlobalIndex = true;
                caseSensitive = false;
            }
            else if (parts.Length > 3 && parts[3] == aeCore.g[940])
            {
                byGlobalIndex = false;
                caseSensitive = true;
            }
            else
            {
                byGlobalIndex = false;
                caseSensitive = false;
            }
            if (parts.Length > 2)
            {
                columnName = parts[0];
                sortType = parts[1];
                descending = parts[2].StartsWith(aeCore.g[941],
                  StringComparison.OrdinalIgnoreCase);
            }

            int column = -1;
            if (byGlobalIndex)
            {
                column = aeCore.Ae2xZxg(columnName);
            }
            else
            {
                for (int i = 0, count = table.Ae5jBY2g.Count; i < count; i++)
                {
                    if (table.AeKJ2jk(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    {
                        column = i;
                        break;
                    }
                }
            }
            if (column == -1)
            {
                return aeCore.g[942] + aeCore.Aekbg1g + columnName;
            }
            int columnType = table.Ae1x1jv0x(column);
            List<int> order = new List<int>();
            string[] strings = new string[] { };
            int[] Ints = new int[] { };
            double?[] Doubles = new double?[] { };
            int valueKind = 0;
            if (columnType == 1)
            {
                if (sortType.Equals(aeCore.g[883], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (subset == null)
                    {
                        strings = (string[])table.Ae2xjBz
                          (column).Clone();
                    }
                    else
                    {
                        strings = table.AeQbjv(column, subset);
                    }
                    int l = strings.Length;
                    if (!caseSensitive)
                    {
                        for (int i = 0; i < l; i++)
                        {
                            if (strings[i] != null)
                            {
                                strings[i] = strings[i].ToLowerInvariant();
                            }
                        }
                    }
                    order = AeK6g6v9y(ref strings, descending);
                }
                else if (sortType.Equals(aeCore.g[943], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 4;
                    if (subset == null)
                    {
                        Ints = (int[])table.AeQqvJ(column).Clone();
                    }
                    else
                    {
                        Ints = table.Ae2xvy(column, subset);
                    }
                    order = AeK6g6v9y(ref Ints, descending);
                }
                else if (sortType.Equals(aeCore.g[944], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (subset == null)
                    {
                        strings = (string[])table.Ae2xjBz
                          (column).Clone();
                    }
                    else
                    {
                        strings = table.AeQbjv(column, subset);
                    }
                    int l = strings.Length;
                    for (int i = 0; i < l; i++)
                    {
                        string address = strings[i];
                        if (address != null && address.Contains('@'))
                        {
                            if (caseSensitive)
                            {
                                strings[i] = address.Substring(address.IndexOf('@'),
                                  address.Length - address.IndexOf('@'));
                            }
                            else
                            {
                                strings[i] = address.Substring(address.IndexOf('@'),
                                  address.Length - address.IndexOf('@')).ToLowerInvariant();
                            }
                        }
                        else if (address != null)
                        {
                            if (caseSensitive)
                            {
                                strings[i] = address;
                            }
                            else
                            {
                                strings[i] = address.ToLowerInvariant();
                            }
                        }
                    }
                    order = AeK6g6v9y(ref strings, descending);
                }
                else if (sortType.Equals(aeCore.g[945], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 2;
                    if (subset == null)
                    {
                        Doubles = (double?[])table.Aej5q4g8x
                          (column).Clone();

                    }
                    else
                    {
                        Doubles = table.Ae4wWy(column, subset);
                    }
                    order = AeK6g6v9y(ref Doubles, descending);
                }
            }
            else if (columnType == 2)
            {
                valueKind = 2;
                if (subset == null)
                {
                    Doubles = (double?[])table.Ae7jVw1x
                      (column).Clone();

                }
                else
                {
                    Doubles = table.AeqQV1y(column, subset);
                }
                order = AeK6g6v9y(ref Doubles, descending);
            }
            else if (columnType == 3)
            {
                valueKind = 2;
                if (subset == null)
                {
                    Doubles = (double?[])table.Aej5q4g8x
                      (column).Clone();

                }
                else
                {
                    Doubles = table.Ae4wWy(column, subset);
                }
                order = AeK6g6v9y(ref Doubles, descending);
            }
            else
            {
                valueKind = 1;
                if (subset == null)
                {
                    strings = (string[])table.Ae2xjBz
                      (column).Clone();
                }
                else
                {
                    strings = table.AeQbjv(column, subset);
                }
                order = AeK6g6v9y(ref strings, descending);
            }

            List<int> group = new List<int>();
            for (int i = 0; i < order.Count; i++)
            {
                bool sameAsNext = false;
                if (i < order.Count - 1)
                {
                    if (valueKind == 1)
                    {
                        if (strings[i] == strings[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (valueKind == 2)
                    {
                        if (Doubles[i] == Doubles[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (valueKind == 4)
                    {
                        if (Ints[i] == Ints[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                }
                if (sameAsNext)
                {
                    if (subset == null)
                    {
                        group.Add(order[i]);
                    }
                    else
                    {
                        group.Add(subset[order[i]]);
                    }
                }
                else
                {
                    if (group.Count > 0)
                    {
                        if (subset == null)
                        {
                            group.Add(order[i]);
                        }
                        else
                        {
                            group.Add(subset[order[i]]);
                        }
                        string error = Ae9kXV9x(sortKeys, level + 1, group,
                          table, ref result);
                        if (!String.IsNullOrEmpty(error))
                        {
                            return error;
                        }
                        group = new List<int>();
                        continue;
                    }
                    else
                    {
                        if (subset == null)
                        {
                            result.Add(order[i]);
                        }
                        else
                        {
                            result.Add(subset[order[i]]);
                        }
                        continue;
                    }
                }
            }

            return null;
        }

        private List<int> AeK6g6v9y<T>(ref T[] values, bool descending)
        {
            int length = values.GetLength(0);
            int[] indices = new int[length];
            for (int i = 0; i < length; i++)
            {
                indices[i] = i;
            }
            for (int i = (length / 2) - 1; i >= 0; i--)
            {
                Ae4j3v6wy(i, length, ref values, ref indices, descending);
            }
            for (int i = length - 1; i >= 1; i--)
            {
                AexVvb(0, i, ref values, ref indices);
                Ae4j3v6wy(0, i, ref values, ref indices, descending);
            }
            return indices.ToList<int>();
        }


        private void Ae4j3v6wy<T>(int root, int end,
          ref T[] values, ref int[] indices, bool descending)
        {
            int child;
            int left = (root * 2) + 1;
            int right = left + 1;
            while (left < end)
            {
                try
                {
                    if (right >= end)
                    {
                        child = left;
                    }
                    else
                    {
                        if (Ae2xv5v3v(values[right], values[left], descending))
                        {
                            child = right;
                        }
                        else
                        {
                            child = left;
                        }
                    }
                    if (Ae2xv5v3v(values[child], values[root], descending))
                    {
                        AexVvb(root, child, ref values, ref indices);
                        root = child;
                        left = (child * 2) + 1;
                        right = left + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                    break;
                }


            }
        }

        private bool Ae2xv5v3v<T>(T first, T second, bool descending)
        {
            if (first == null)
            {
                return true;
            }
            if (second == null)
            {
                return false;
            }
            int comparison = Comparer<T>.Default.Compare(first, second);
            if (descending)
            {
                if (comparison > 0)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (comparison < 0)
                {
                    return true;
                }
                return false;
            }
        }

        internal static async Task<string> AeYZQ(string accessToken, string from,
          List<string> recipients, string bcc, string subject, string body,
          string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            try
            {
                using MailMessage message = new MailMessage();
                message.From = new MailAddress(from);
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
                ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = aeCore.Ae7jZzv(attachmentPath);
                disposition.ModificationDate = aeCore.AeQwqV(attachmentPath);
                disposition.ReadDate = aeCore.Ae5qBQz(attachmentPath);
                disposition.FileName = aeCore.Aej8zz6b(attachmentPath);
                disposition.Size = aeCore.AexWKb(attachmentPath);
                disposition.DispositionType = "attachment";
                message.Attachments.Add(attachment);

                MimeMessage mime = MimeMessage.CreateFromMailMessage(message);
                string content = aeCore.g[946] + mime.ToString();
                string url = aeCore.g[947];
                string response = await aeCore.Aekv8yX("POST", url, accessToken, null,
                  aeCore.g[948], content, true, 100, cts).ConfigureAwait(false);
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
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[949] + aeCore.Aekbg1g + ex.Message;
            }
        }

        internal static async Task<string> Ae3qQ6y(string accessToken, string from,
          List<string> recipients, string bcc, string subject, string body,
          string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            try
            {
                if (!aeCore.Ae0kJ7qY(attachmentPath))
                {
                    return aeCore.g[950];
                }
                string contentBytes = Convert.ToBase64String(File.ReadAllBytes(attachmentPath));
                StringBuilder json = new StringBuilder();
                json.Append("{\"message\": {");
                json.Append("\"subject\": \"").Append(JsonEncodedText.Encode(subject ?? string.Empty).ToString());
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
                json.Append(JsonEncodedText.Encode(body).ToString());
                json.Append("\"},");
                json.Append("\"toRecipients\": [");
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        json.Append("{\"emailAddress\": {");
                        json.Append("\"address\": \"").Append(JsonEncodedText.Encode(recipient).ToString());
                        json.Append("\"}");
                        json.Append(aeCore.g[951]);
                    }
                }
                json.Append(aeCore.g[605]);
                if (!string.IsNullOrEmpty(bcc))
                {
                    json.Append("\"bccRecipients\": [");
                    json.Append("{\"emailAddress\": {");
                    json.Append("\"address\": \"").Append(JsonEncodedText.Encode(bcc).ToString());
                    json.Append("\"}");
                    json.Append('}');
                    json.Append(aeCore.g[605]);
                }
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    json.Append("\"attachments\": [{");
                    json.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    json.Append("\"name\": \"").Append(aeCore.Aej8zz6b(attachmentPath));
                    json.Append("\",");
                    if (attachmentPath.ToLower().EndsWith(aeCore.g[952]))
                    {
                        json.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        json.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }
                    json.Append("\"contentBytes\": \"").Append(contentBytes);
                    json.Append('"');
                    json.Append(aeCore.g[220]);
                }
                json.Append(aeCore.g[223]);
                string url = aeCore.g[953];
                string response = await aeCore.Aekv8yX("POST", url, accessToken, null,
                  "application/json", json.ToString(), true, 100, cts).ConfigureAwait(false);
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
            catch (Exception ex)
            {
                return "!Exception " + aeCore.g[954] + aeCore.Aekbg1g + ex.Message;
            }
        }

        internal static async Task<string> Aey0zZ(string host, string fromAddress,
          string subject, string body, string isHtml, string displayName,
          List<string> recipients, bool bccSender, string attachmentPath,
          string ignoreCertificateErrors, int port, string authentication,
          string userName, string password, CancellationTokenSource cts)
        {
            string err = null;
            try
            {
                using (MailMessage message = new MailMessage())
                {
                    using (SmtpClient client = new SmtpClient(host))
                    {
                        message.From = new MailAddress(fromAddress, displayName);
                        foreach (string recipient in recipients)
                        {
                            message.To.Add(recipient);
                        }
                        if (bccSender)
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
                        ContentDisposition disposition = attachment.ContentDisposition;
                        disposition.CreationDate = aeCore.Ae7jZzv(attachmentPath);
                        disposition.ModificationDate = aeCore.AeQwqV(attachmentPath);
                        disposition.ReadDate = aeCore.Ae5qBQz(attachmentPath);
                        disposition.FileName = aeCore.Aej8zz6b(attachmentPath);
                        disposition.Size = aeCore.AexWKb(attachmentPath);
                        disposition.DispositionType = "attachment";
                        message.Attachments.Add(attachment);

                        client.Port = port;
                        RemoteCertificateValidationCallback trustAll = null;
                        if (port > 25)
                        {
                            client.EnableSsl = true;
                            if (ignoreCertificateErrors == "true")
                            {
                                trustAll = (sender, certificate, chain, errors) => true;
                                ServicePointManager.ServerCertificateValidationCallback += trustAll;
                            }
                        }
                        if (!string.IsNullOrEmpty(authentication))
                        {
                            client.Credentials = new NetworkCredential(userName, password);
                        }
                        try
                        {
                            await client.SendMailAsync(message, cts.Token);
                        }
                        finally
                        {
                            if (trustAll != null)
                            {
                                ServicePointManager.ServerCertificateValidationCallback -= trustAll;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                err = "!Exception " + aeCore.g[955] + ex.Message;
            }
            return err;
        }
    }
}
