using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;

namespace PririTia
{
    /// <summary>
    /// The senders of the pane's e-mail steps (WorkbookPane.ExportSteps.cs, WorkbookPane.RowSteps.cs), written from the twin
    /// pane Aek6wZv (Aek6wZv.13.cs: Ae3qQ6y, AeYZQ, Aey0zZ) with this pane's names. Their service
    /// addresses and texts are hidden strings; they are read at the positions the twin reads
    /// them (this version's positions for these entries are not in the source).
    /// </summary>
    public partial class WorkbookPane
    {
        /// <summary>
        /// Sends a message, with the file attached when one is given, as a JSON mail request (the
        /// twin's Ae3qQ6y).
        /// Null when sent or cancelled before; a message starting with "!" (at most 200
        /// characters) when the service refused it; g[48] when cancelled during the request.
        /// </summary>
        internal static async Task<string> AeQ2qw(string accessToken, string from, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            try
            {
                // The pane's mail step (MailStepAsync) sends without a file.
                if (attachmentPath != null && !File.Exists(attachmentPath))
                {
                    return raldaDex.g[950];
                }
                StringBuilder json = new StringBuilder();
                json.Append("{\"message\": {");
                json.Append("\"subject\": \"").Append(JsonEncodedText.Encode(subject ?? string.Empty).ToString());
                json.Append("\", ");
                json.Append("\"body\": {");
                json.Append(isHtml ? "\"contentType\": \"html\"," : "\"contentType\": \"text\",");
                json.Append("\"content\": \"");
                json.Append(JsonEncodedText.Encode(body ?? string.Empty).ToString());
                json.Append("\"},");
                json.Append("\"toRecipients\": [");
                foreach (string recipient in recipients)
                {
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        json.Append("{\"emailAddress\": {");
                        json.Append("\"address\": \"").Append(JsonEncodedText.Encode(recipient).ToString());
                        json.Append("\"}");
                        json.Append(raldaDex.g[951]);
                    }
                }
                json.Append(raldaDex.g[605]);
                if (!string.IsNullOrEmpty(bcc))
                {
                    json.Append("\"bccRecipients\": [");
                    json.Append("{\"emailAddress\": {");
                    json.Append("\"address\": \"").Append(JsonEncodedText.Encode(bcc).ToString());
                    json.Append("\"}");
                    json.Append('}');
                    json.Append(raldaDex.g[605]);
                }
                if (attachmentPath != null)
                {
                    json.Append("\"attachments\": [{");
                    json.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    json.Append("\"name\": \"").Append(Path.GetFileName(attachmentPath));
                    json.Append("\",");
                    if (attachmentPath.ToLower().EndsWith(raldaDex.g[952]))
                    {
                        json.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        json.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }
                    json.Append("\"contentBytes\": \"").Append(Convert.ToBase64String(File.ReadAllBytes(attachmentPath)));
                    json.Append('"');
                    json.Append(raldaDex.g[220]);
                }
                json.Append(raldaDex.g[223]);
                string response = await raldaDex.SendRequestAsync("POST", raldaDex.g[953], accessToken, null, "application/json", json.ToString(), true, 100, cts).ConfigureAwait(false);
                return AeMailReply(response, cts);
            }
            catch (Exception ex)
            {
                return "!Exception " + raldaDex.g[954] + raldaDex.MessageSeparator + ex.Message;
            }
        }

        /// <summary>
        /// Sends a message, with the file attached when one is given, as MIME text (the twin's
        /// AeYZQ); the same results as AeQ2qw.
        /// </summary>
        internal static async Task<string> AeYZy(string accessToken, string from, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts)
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
                message.IsBodyHtml = isHtml;
                // The pane's mail step (MailStepAsync) sends without a file.
                if (attachmentPath != null)
                {
                    message.Attachments.Add(AeMailAttachment(attachmentPath));
                }

                MimeMessage mime = MimeMessage.CreateFromMailMessage(message);
                string content = raldaDex.g[946] + mime.ToString();
                string response = await raldaDex.SendRequestAsync("POST", raldaDex.g[947], accessToken, null, raldaDex.g[948], content, true, 100, cts).ConfigureAwait(false);
                return AeMailReply(response, cts);
            }
            catch (Exception ex)
            {
                return "!Exception " + raldaDex.g[949] + raldaDex.MessageSeparator + ex.Message;
            }
        }

        /// <summary>
        /// Sends a message with the file attached through an SMTP server (the twin's Aey0zZ). A
        /// port above 25 uses SSL, where ignoreCertificateErrors "true" accepts any certificate for
        /// this send only; credentials are given when authentication is set. Null when sent,
        /// otherwise "!Exception" and the reason.
        /// </summary>
        internal static async Task<string> Ae0yz8b(string host, string fromAddress, string subject, string body, string isHtml, string displayName, List<string> recipients, bool bccSender, string attachmentPath, string ignoreCertificateErrors, int port, string authentication, string userName, string password, CancellationTokenSource cts)
        {
            string err = null;
            try
            {
                using MailMessage message = new MailMessage();
                using SmtpClient client = new SmtpClient(host);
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
                message.IsBodyHtml = isHtml == "true";
                message.Attachments.Add(AeMailAttachment(attachmentPath));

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
            catch (Exception ex)
            {
                err = "!Exception " + raldaDex.g[955] + ex.Message;
            }
            return err;
        }

        /// <summary>The file as an attachment, with its dates, name and size.</summary>
        private static Attachment AeMailAttachment(string attachmentPath)
        {
            Attachment attachment = new Attachment(attachmentPath);
            System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
            disposition.CreationDate = File.GetCreationTime(attachmentPath);
            disposition.ModificationDate = File.GetLastWriteTime(attachmentPath);
            disposition.ReadDate = File.GetLastAccessTime(attachmentPath);
            disposition.FileName = Path.GetFileName(attachmentPath);
            disposition.Size = new FileInfo(attachmentPath).Length;
            disposition.DispositionType = "attachment";
            return attachment;
        }

        /// <summary>A mail service's reply: g[48] when cancelled, a refusal ("!", cut to 200 characters), else null.</summary>
        private static string AeMailReply(string response, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return raldaDex.g[48];
            }
            if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
            {
                return response.Length > 200 ? response.Substring(0, 200) : response;
            }
            return null;
        }
    }
}
