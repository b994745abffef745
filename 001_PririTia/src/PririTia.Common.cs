/*
 * Writes content to a file and then, depending on settings, emails it, returning either the
 * writer's result or a message from the first step that stops the run. Each of the two routines
 * derives a source path, chooses and checks a folder, and builds a cleaned, length-capped file
 * name with an optional date stamp. It then deletes any existing file at that path, has AeJ4byK
 * write the new one, and optionally logs the outcome. Three send paths follow: token-based by mail
 * account (AeqKz8k, Ae9qQB), SMTP (AeYzQ), or token-based by method value (AeQ8gJ0x, Ae2yz0j).
 * Ae3q7y2gk saves with a fixed suffix from aeCore, while AeQvg7v keeps the source extension.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        /// <summary>
        /// Saves under a name ending in the aeCore suffix, passes two save flags to the writer,
        /// then runs the send step. The result is the writer's text, a send error, or a message
        /// from any earlier step that stops the run.
        /// </summary>
        async Task<string> Ae3q7y2gk(string p, CancellationTokenSource cts)
        {
            // The path starts as AeJ4jyX. For the GoogleSheets source kind it is replaced by a
            // name built from AeJ4byK.Ae5vQ8wb plus a suffix, inside the aeCore.AeQ9xbZ folder.
            string filePath = AeJ4jyX;
            if (AeJ4byK.AevQ4w1y == AekzgB.Ae4xyJx.GoogleSheets)
            {
                filePath = Path.Combine(aeCore.AeQ9xbZ, AeJ4byK.Ae5vQ8wb + aeCore.g[846]);
            }

            // The name must carry an extension, because later steps cut it at its last dot. A null
            // or empty path, a path with no dot, or one ending in a dot such as "report." is
            // rejected before any folder work.
            if (string.IsNullOrEmpty(filePath) || !filePath.Contains('.') || filePath.EndsWith("."))
            {
                return aeCore.g[847];
            }

            // The folder setting has two special values: one takes the folder of AeJ4jyX, even
            // when the GoogleSheets path was built above, and the other reads a folder from
            // Ae1v2qYk. Any other value is used as given.
            string folder = AeX9wYZ(aeCore.g[848]);
            if (folder == aeCore.g[849])
            {
                // Keeps everything up to and including the last separator, so "C:\data\in.xlsx"
                // gives "C:\data\". Forward slashes are tried first. A path with neither separator
                // leaves folder unchanged, and the existence check below then decides.
                if (AeJ4jyX.Contains('/'))
                {
                    folder = AeJ4jyX.Substring(0, AeJ4jyX.LastIndexOf('/') + 1);
                }
                else if (AeJ4jyX.Contains('\\'))
                {
                    folder = AeJ4jyX.Substring(0, AeJ4jyX.LastIndexOf('\\') + 1);
                }
            }
            else if (folder == aeCore.g[850])
            {
                folder = Ae1v2qYk.AeX4wb6y(aeCore.g[851]);
            }

            // An empty result from any branch, including an empty value from Ae1v2qYk, falls back
            // to aeCore.AeQ9xbZ.
            if (string.IsNullOrEmpty(folder))
            {
                folder = aeCore.AeQ9xbZ;
            }

            // Prevent from starting in a bad directory
            if (folder.StartsWith(aeCore.g[852]))
            {
                // The message returned has the rejected folder appended, and nothing has been
                // deleted or written yet.
                return aeCore.g[853] + folder;
            }

            // A missing folder is not created here. The call ends with a message naming the
            // folder.
            if (!Directory.Exists(folder))
            {
                return aeCore.g[854] + folder;
            }

            // Budget for the name part is 213 minus the folder length, so a 40-character folder
            // leaves 173. It only limits names that get a date stamp. The full path is checked
            // separately against 218 after the name is built.
            int maxNameLength = 213 - folder.Length;

            string timestamp, fileName, sourceName, extension;

            // The default stamp is a dash followed by today's local date in year-month-day form.
            // It is used whenever the name comes from the source file.
            DateTime today = DateTime.Today;
            timestamp = "-" + today.ToString("yyyy-MM-dd");

            // Both the special value of the name setting and an empty setting produce the source
            // base name plus the default stamp, so "sales.xlsx" becomes "sales" followed by the
            // stamp. In the empty case the name continues through the steps below and can receive
            // a second stamp.
            fileName = AeX9wYZ(aeCore.g[809]);
            sourceName = Path.GetFileName(filePath);
            // The dot is rechecked on the file name alone, since the earlier test also passes when
            // the only dot is in a folder name, as in "C:\v1.0\data".
            if (!sourceName.Contains('.'))
            {
                return aeCore.g[847];
            }
            // Path.GetExtension returns the extension with its dot, such as ".xlsx". It is only
            // used to strip a typed extension from the name, because the saved file gets the
            // aeCore suffix instead.
            extension = Path.GetExtension(filePath);

            if (fileName == aeCore.g[849])
            {
                fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + timestamp;
            }
            else
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + timestamp;
                }

                // Strip extension if mistakenly included
                if (fileName.EndsWith(extension))
                {
                    // Cuts the name at the first occurrence of the extension, so a typed name
                    // "q.xlsx" becomes "q". The EndsWith test is case-sensitive, so "q.XLSX" is
                    // left whole when the source extension is ".xlsx".
                    fileName = fileName.Substring(0, fileName.IndexOf(extension));
                }

                // Append timestamp if required
                if (Ae7qqVY(aeCore.g[855]))
                {
                    // The date format setting is passed straight to DateTime.ToString, so any
                    // custom format string works. An empty setting falls back to year-month-day.
                    string dateFormat = AeX9wYZ(aeCore.g[856]);
                    if (string.IsNullOrEmpty(dateFormat))
                    {
                        dateFormat = "yyyy-MM-dd";
                    }

                    today = DateTime.Today;
                    timestamp = "-" + today.ToString(dateFormat);
                    // Shortens the name so that name plus stamp fits the budget. With a budget of
                    // 173 and the 11-character default stamp "-yyyy-MM-dd", names longer than 162
                    // characters are cut to 162 before the stamp is added.
                    if (fileName.Length > maxNameLength - timestamp.Length)
                    {
                        fileName = fileName.Substring(0, maxNameLength - timestamp.Length);
                    }

                    fileName += timestamp;
                }
            }

            // Quote, dollar, colon, semicolon, comma, both slashes, square brackets and
            // exclamation marks become spaces, and outer spaces are trimmed. For example "Q1: a/b"
            // becomes "Q1  a b", keeping the double space.
            fileName = fileName.Replace('\'', ' ')
            .Replace('$', ' ')
            .Replace(':', ' ')
            .Replace(';', ' ')
            .Replace(',', ' ')
            .Replace('/', ' ')
            .Replace('\\', ' ')
            .Replace('[', ' ')
            .Replace(']', ' ')
            .Replace('!', ' ')
            .Trim();

            // The saved file always uses the aeCore suffix, not the source extension. A path
            // longer than 218 characters is refused before any existing file is deleted.
            string savePath = Path.Combine(folder, fileName + aeCore.g[857]);
            if (savePath.Length > 218)
            {
                return aeCore.g[858];
            }

            // The two options read here are not used by this method itself. They are handed
            // unchanged to the AeJ4byK writer.
            bool saveOptionA = Ae7qqVY(aeCore.g[859]);
            bool saveOptionB = Ae7qqVY(aeCore.g[860]);

            // Yields for 50 ms before any file work. This delay does not observe the cancellation
            // source.
            await Task.Delay(50);
            string err;
            try
            {
                // An existing file at the target path is deleted through aeCore first. After the
                // write, the existence check used by the log therefore reflects only this write.
                if (aeCore.AeKJqX(savePath))
                {
                    aeCore.AeK9jQJ(savePath);
                }

                // The writer returns error text, and a non-empty result ends the call after
                // logging. An exception thrown by the delete or the write is caught below and
                // returned as a message with the "!Error" prefix.
                err = await AeJ4byK.Ae1x2zG5v(savePath, saveOptionA, saveOptionB, cts);

                // When aeCore.Ae1kqYk is set, an entry under aeCore.AeJ8jvX records the path and
                // the writer's text. An extra marker is added before the text when no file exists
                // after the write.
                if (aeCore.Ae1kqYk)
                {
                    if (aeCore.AeKJqX(savePath))
                    {
                        aeCore.AeKvvV(aeCore.AeJ6yBG(aeCore.AeJ8jvX, aeCore.g[861]), savePath + Environment.NewLine + err);
                    }
                    else
                    {
                        aeCore.AeKvvV(aeCore.AeJ6yBG(aeCore.AeJ8jvX, aeCore.g[861]), savePath + Environment.NewLine + aeCore.g[862] + err);
                    }
                }

                if (!string.IsNullOrEmpty(err))
                {
                    return err;
                }
            }
            catch (Exception e)
            {
                return "!Error " + aeCore.g[863] + e?.Message;
            }

            // The output data has now been saved.  Handle email/file attachments.
            string emailMethod = AeX9wYZ(aeCore.g[578]);
            // The mail account setting, when present, takes precedence over the email method
            // setting when choosing the send path. Recipients are read as a single text value.
            string mailAccount = AeX9wYZ(aeCore.g[864]);
            string recipientsText = AeQwjj(aeCore.g[865]);

            // An empty method is derived from the recipients: no recipient text selects the value
            // that skips all sending, and any recipient text selects the SMTP path.
            if (string.IsNullOrEmpty(emailMethod))
            {
                if (string.IsNullOrEmpty(recipientsText))
                {
                    emailMethod = aeCore.g[866];
                }
                else
                {
                    emailMethod = aeCore.g[867];
                }
            }

            // A non-empty mail account selects the token path through AeqKz8k and Ae9qQB, whatever
            // the method setting holds.
            if (!string.IsNullOrEmpty(mailAccount))
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                // The sender stays null unless the sender option is on. In that case it is the
                // account itself, or a value looked up under the account plus a key suffix and
                // passed through aeCore.AeX4vxX.
                string sender = null;
                if (Ae7qqVY(aeCore.g[868]))
                {
                    sender = mailAccount;
                    string storedSender = AeqKz8k.AeqxVq(mailAccount + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(storedSender))
                    {
                        sender = aeCore.AeX4vxX(storedSender);
                    }
                }

                List<string> recipients = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        recipients.Add(item.Trim());
                    }
                }
                var subject = AeX9wYZ(aeCore.g[869]); // subject
                // CC addresses are joined one per line with a trailing newline, so two entries
                // give "a@x", a newline, "b@y" and another newline.
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                var attachFlag = Ae7qqVY(aeCore.g[871]);

                // When AeK1kzB is set nothing is sent. The heading and one recipient per line are
                // shown through Ae1v2qYk.AeJY4zk, and err keeps the writer's result.
                if (AeK1kzB)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(aeCore.g[872]);
                    foreach (string recipient in recipients)
                    {
                        sb.Append(Environment.NewLine).Append(recipient);
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[873] + sb.ToString());
                }
                else
                {
                    // Cancellation is checked before the status message is shown and again after
                    // the token fetch. The first check returns the aeCore cancel text, and the
                    // second stores it in err.
                    if (cts.IsCancellationRequested) // Terminate code execution
                    {
                        return aeCore.g[48];
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[874]);
                    if (string.IsNullOrEmpty(mailAccount))
                    {
                        err = aeCore.g[875];
                    }
                    else
                    {
                        // Fetches a token for the account with false as the second argument. An
                        // empty token produces an error naming the account. A result from Ae9qQB
                        // that starts with "!" replaces err, and any other result is ignored.
                        var token = await AeqKz8k.AeyzG(mailAccount, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) // Terminate code execution
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(token))
                        {
                            err = aeCore.g[876] + mailAccount;
                        }
                        else
                        {
                            var sendResult = await Ae9qQB(token, mailAccount, recipients, sender, subject, ccText, savePath, attachFlag, cts);
                            if (sendResult != null && sendResult.StartsWith("!"))
                            {
                                err = sendResult;
                            }
                        }
                    }
                }
            }
            else if (emailMethod == aeCore.g[867])
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                // On this path the option at this key is passed to AeYzQ as the attachment flag,
                // whereas the token paths read the same key as the sender switch.
                bool attachFile = Ae7qqVY(aeCore.g[868]);

                List<string> recipients = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        recipients.Add(item.Trim());
                    }
                }

                // Fetch CC and Subject when email specified for SMTP
                var subject = AeX9wYZ(aeCore.g[869]); // subject
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                // The value at this key is read as text here, and exactly "true" forces the SMTP
                // authentication setting to "true" whatever Ae1v2qYk holds.
                var useAuth = AeX9wYZ(aeCore.g[871]);

                // Send the SMTP email(s)
                if (recipients.Count > 0)
                {
                    // With no valid recipients this whole block is skipped and err keeps the
                    // writer's result. Otherwise every SMTP setting is read from Ae1v2qYk.
                    var smtpEnabled = Ae1v2qYk.AeX4wb6y(aeCore.g[877]);
                    var smtpServer = Ae1v2qYk.AeX4wb6y(aeCore.g[878]);
                    var smtpAccount = Ae1v2qYk.AeX4wb6y(aeCore.g[879]);
                    var smtpSender = Ae1v2qYk.AeX4wb6y(aeCore.g[880]);
                    string smtpOption1 = Ae1v2qYk.AeX4wb6y(aeCore.g[881]);
                    string smtpOption2 = Ae1v2qYk.AeX4wb6y(aeCore.g[882]);
                    string smtpOption3 = Ae1v2qYk.AeX4wb6y(aeCore.g[883]);
                    string smtpAuth = Ae1v2qYk.AeX4wb6y(aeCore.g[884]);
                    if (useAuth == "true")
                    {
                        smtpAuth = "true";
                    }
                    //
                    string portOverride = Ae1v2qYk.AeX4wb6y(aeCore.g[885]);
                    string altPort1 = Ae1v2qYk.AeX4wb6y(aeCore.g[886]);
                    string altPort2 = Ae1v2qYk.AeX4wb6y(aeCore.g[887]);
                    string portText = Ae1v2qYk.AeX4wb6y(aeCore.g[888]);
                    // Without an override, the configured port is used, or the aeCore default when
                    // it is empty. With an override of "true", the first non-empty alternate port
                    // is used, otherwise the configured port as read. Any other override value
                    // behaves like no override.
                    if (string.IsNullOrEmpty(portOverride))
                    {
                        if(string.IsNullOrEmpty(portText))
                        {
                            portText = aeCore.g[889];
                        }
                    }
                    else if(portOverride == "true")
                    {
                        if(!string.IsNullOrEmpty(altPort1))
                        {
                            portText = altPort1;
                        }
                        else if(!string.IsNullOrEmpty(altPort2))
                        {
                            portText = altPort2;
                        }
                    }
                    else
                    {
                        if(string.IsNullOrEmpty(portText))
                        {
                            portText = aeCore.g[889];
                        }
                    }
                    //
                    int port = 587;
                    // Port text that int.TryParse rejects, including empty text when the override
                    // is on and neither alternate is set, gives 587. For example, "2525" gives
                    // 2525 and "abc" gives 587.
                    if (!int.TryParse(portText, out port)) port = 587;
                    string smtpSecurity = Ae1v2qYk.AeX4wb6y(aeCore.g[890]);
                    Ae1v2qYk.AeX4wb6y(aeCore.g[891]);

                    // SMTP is attempted only when the enabled setting is exactly "true". Otherwise
                    // a notice is shown and err keeps the writer's result.
                    if (smtpEnabled == "true")
                    {
                        if (string.IsNullOrEmpty(smtpServer))
                        {
                            // A missing server returns at once, prefixed with "!Error", even
                            // though the file has already been written.
                            return "!Error " + aeCore.g[892];
                        }
                        else
                        {
                            // When AeK1kzB is set, this path returns the recipient list as an
                            // "!Error" message, while the token paths only display the list and
                            // continue.
                            if (AeK1kzB)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append(aeCore.g[872]);
                                foreach (string recipient in recipients)
                                {
                                    sb.Append(Environment.NewLine).Append(recipient);
                                }
                                return "!Error " + sb.ToString();
                            }
                            else
                            {
                                using (new MailMessage())
                                {
                                    // AeYzQ receives the sender, server, subject, CC text,
                                    // authentication and account settings, recipients, attachment
                                    // flag, saved path, security setting, port, the three option
                                    // values and the cancellation source. Its result replaces err.
                                    err = await AeYzQ(smtpSender, smtpServer, subject,
                                        ccText, smtpAuth, smtpAccount, recipients, attachFile,
                                        savePath, smtpSecurity, port, smtpOption1, smtpOption2, smtpOption3, cts);
                                }
                            }
                        }
                    }
                    else
                    {
                        Ae1v2qYk.AeJY4zk(aeCore.g[893]);
                    }
                }
            }
            else if (emailMethod != aeCore.g[866])
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                // This fallback uses the method value itself as the account for AeQ8gJ0x: it keys
                // the stored sender lookup, the token fetch and the Ae2yz0j call. The value that
                // skips sending never reaches here.
                string sender = null;
                if (Ae7qqVY(aeCore.g[868]))
                {
                    sender = emailMethod;
                    string storedSender = AeQ8gJ0x.AeqxVq(emailMethod + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(storedSender))
                    {
                        sender = aeCore.AeX4vxX(storedSender);
                    }
                }

                List<string> emailsToSend = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        emailsToSend.Add(item.Trim());
                    }
                }

                var subject = AeX9wYZ(aeCore.g[869]); // subject
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                var attachFlag = Ae7qqVY(aeCore.g[871]);

                // The same AeK1kzB display rule as the mail account path applies, listing the
                // recipients parsed from the recipient text.
                if (AeK1kzB)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(aeCore.g[872]);
                    foreach (string recipient in emailsToSend)
                    {
                        sb.Append(Environment.NewLine).Append(recipient);
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[873] + sb.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) // Terminate code execution
                    {
                        return aeCore.g[48];
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[874]);
                    if (string.IsNullOrEmpty(emailMethod))
                    {
                        err = aeCore.g[894];
                    }
                    else
                    {
                        var token = await AeQ8gJ0x.AeyzG(emailMethod, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) // Terminate code execution
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(token))
                        {
                            // The missing-token message places aeCore.AeK0yz4z between the aeCore
                            // text and the method value.
                            err = aeCore.g[895] + aeCore.AeK0yz4z + emailMethod;
                        }
                        else
                        {
                            // Ae2yz0j receives the token, the method value, the recipients, the
                            // optional sender, the subject, the CC text, the saved path and the
                            // attachment flag. Only a result starting with "!" changes err.
                            var sendResult = await Ae2yz0j(token, emailMethod, emailsToSend,
                                sender, subject, ccText, savePath, attachFlag, cts);
                            if (sendResult != null && sendResult.StartsWith("!"))
                            {
                                err = sendResult;
                            }
                        }
                    }
                }
            }

            // err holds the writer's result unless a send step replaced it. A successful send
            // leaves it unchanged.
            return err;
        }

        /// <summary>
        /// Saves the published content to a file, then checks the Send Email setting and takes action.
        /// </summary>
        /// <returns>Empty string means no errors</returns>
        async Task<string> AeQvg7v(string p, CancellationTokenSource cts)
        {
            // Determine content location
            string filePath = AeJ4jyX;
            // Source path rules match Ae3q7y2gk: for GoogleSheets, the name comes from Ae5vQ8wb
            // inside aeCore.AeQ9xbZ.
            if (AeJ4byK.AevQ4w1y == AekzgB.Ae4xyJx.GoogleSheets)
            {
                filePath = Path.Combine(aeCore.AeQ9xbZ, AeJ4byK.Ae5vQ8wb + aeCore.g[846]);
            }

            // An extension is required because the saved file keeps the source extension taken
            // below.
            if (string.IsNullOrEmpty(filePath) || !filePath.Contains('.') || filePath.EndsWith("."))
            {
                return aeCore.g[847];
            }

            // Folder choice works as in Ae3q7y2gk: the folder part of AeJ4jyX, a folder from
            // Ae1v2qYk, or the setting as given, with aeCore.AeQ9xbZ when the result is empty.
            string folder = AeX9wYZ(aeCore.g[848]);
            if (folder == aeCore.g[849])
            {
                if (AeJ4jyX.Contains('/'))
                {
                    folder = AeJ4jyX.Substring(0, AeJ4jyX.LastIndexOf('/') + 1);
                }
                else if (AeJ4jyX.Contains('\\'))
                {
                    folder = AeJ4jyX.Substring(0, AeJ4jyX.LastIndexOf('\\') + 1);
                }
            }
            else if (folder == aeCore.g[850])
            {
                folder = Ae1v2qYk.AeX4wb6y(aeCore.g[851]);
            }

            if (string.IsNullOrEmpty(folder))
            {
                folder = aeCore.AeQ9xbZ;
            }

            // Prevent from starting in a bad directory
            if (folder.StartsWith(aeCore.g[852]))
            {
                return aeCore.g[853] + folder;
            }

            // The folder must already exist and must not start with the blocked prefix. Neither
            // failure deletes or writes anything.
            if (!Directory.Exists(folder))
            {
                return aeCore.g[854] + folder;
            }

            // 213 minus the folder length bounds the name before a stamp is added, so a
            // 30-character folder leaves 183.
            int maxNameLength = 213 - folder.Length;

            int extensionIndex;
            string timestamp, fileName, sourceName, extension;

            DateTime today = DateTime.Today;
            timestamp = "-" + today.ToString("yyyy-MM-dd");

            fileName = AeX9wYZ(aeCore.g[809]);
            sourceName = Path.GetFileName(filePath);
            if (!sourceName.Contains('.'))
            {
                return aeCore.g[847];
            }
            // The extension is taken from the last dot, including the dot, so "Data.Report.XLSX"
            // gives ".XLSX". Its case is preserved, and it becomes the saved file's extension.
            extension = sourceName.Substring(sourceName.LastIndexOf('.'));

            if (fileName == aeCore.g[849])
            {
                fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + timestamp;
            }
            else
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + timestamp;
                }


                // Strip extension if mistakenly included
                extensionIndex = fileName.ToLower().IndexOf(extension);
                // The name is lowered before searching but the extension is not, so ".xlsx" is
                // found at index 1 in "Q.XLSX" and the name becomes "Q". A match at index 0 is
                // skipped, so a name that is only ".xlsx" stays whole.
                if (extensionIndex > 0)
                {
                    fileName = fileName.Substring(0, extensionIndex);
                }

                // Append timestamp if required
                if (Ae7qqVY(aeCore.g[855]))
                {
                    // An empty format setting falls back to year-month-day, and the stamp is a
                    // dash plus today's local date in that format.
                    string dateFormat = AeX9wYZ(aeCore.g[856]);
                    if (string.IsNullOrEmpty(dateFormat))
                    {
                        dateFormat = "yyyy-MM-dd";
                    }

                    today = DateTime.Today;
                    timestamp = "-" + today.ToString(dateFormat);
                    // With a budget of 183 and an 11-character stamp, any name longer than 172
                    // characters is cut to 172 before the stamp is appended.
                    if (fileName.Length > maxNameLength - timestamp.Length)
                    {
                        fileName = fileName.Substring(0, maxNameLength - timestamp.Length);
                    }

                    fileName += timestamp;
                }
            }

            // The same set of characters as in Ae3q7y2gk becomes spaces, and outer spaces are
            // trimmed.
            fileName = fileName.Replace('\'', ' ')
            .Replace('$', ' ')
            .Replace(':', ' ')
            .Replace(';', ' ')
            .Replace(',', ' ')
            .Replace('/', ' ')
            .Replace('\\', ' ')
            .Replace('[', ' ')
            .Replace(']', ' ')
            .Replace('!', ' ')
            .Trim();

            // The source extension is appended, so folder "C:\out", name "Q" and extension ".xlsx"
            // give "C:\out\Q.xlsx". A path over 218 characters is refused before anything is
            // deleted.
            string savePath = Path.Combine(folder, fileName + extension);
            if (savePath.Length > 218)
            {
                return aeCore.g[858];
            }

            await Task.Delay(50);
            string err;
            try
            {
                // The old file is deleted first, so the existence check in the log step reflects
                // only this write.
                if (aeCore.AeKJqX(savePath))
                {
                    aeCore.AeK9jQJ(savePath);
                }

                // AejZVj receives only the path and the cancellation source, without the two save
                // options that Ae3q7y2gk passes to its writer.
                err = await AeJ4byK.AejZVj(savePath, cts);

                if (aeCore.Ae1kqYk)
                {
                    if (aeCore.AeKJqX(savePath))
                    {
                        // This log entry uses a different aeCore key from Ae3q7y2gk, so the two
                        // methods record their outcomes separately.
                        aeCore.AeKvvV(aeCore.AeJ6yBG(aeCore.AeJ8jvX, aeCore.g[896]), savePath + Environment.NewLine + err);
                    }
                    else
                    {
                        aeCore.AeKvvV(aeCore.AeJ6yBG(aeCore.AeJ8jvX, aeCore.g[896]), savePath + Environment.NewLine + aeCore.g[862] + err);
                    }
                }

                if (!string.IsNullOrEmpty(err))
                {
                    // A non-empty writer result stops the call before any email settings are read.
                    return err;
                }
            }
            catch (Exception e)
            {
                return "!Error " + aeCore.g[863] + e?.Message;
            }

            // The output data has now been saved.  Handle email/file attachments.
            string emailMethod = AeX9wYZ(aeCore.g[578]);
            // The send path is chosen as in Ae3q7y2gk: a mail account first, then the email
            // method, which is derived from the recipient text when empty.
            string mailAccount = AeX9wYZ(aeCore.g[864]);
            string recipientsText = AeQwjj(aeCore.g[865]);

            if (string.IsNullOrEmpty(emailMethod))
            {
                if (string.IsNullOrEmpty(recipientsText))
                {
                    emailMethod = aeCore.g[866];
                }
                else
                {
                    emailMethod = aeCore.g[867];
                }
            }

            // A non-empty mail account sends through AeqKz8k and Ae9qQB, with the optional stored
            // sender.
            if (!string.IsNullOrEmpty(mailAccount))
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                string sender = null;
                if (Ae7qqVY(aeCore.g[868]))
                {
                    sender = mailAccount;
                    string storedSender = AeqKz8k.AeqxVq(mailAccount + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(storedSender))
                    {
                        sender = aeCore.AeX4vxX(storedSender);
                    }
                }

                List<string> recipients = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        recipients.Add(item.Trim());
                    }
                }
                var subject = AeX9wYZ(aeCore.g[869]); // subject
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                var attachFlag = Ae7qqVY(aeCore.g[871]);

                // With AeK1kzB set, the recipients are only displayed and err keeps the writer's
                // result.
                if (AeK1kzB)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(aeCore.g[872]);
                    foreach (string recipient in recipients)
                    {
                        sb.Append(Environment.NewLine).Append(recipient);
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[873] + sb.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) // Terminate code execution
                    {
                        return aeCore.g[48];
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[874]);
                    if (string.IsNullOrEmpty(mailAccount))
                    {
                        err = aeCore.g[875];
                    }
                    else
                    {
                        // An empty token yields an error naming the account. Only an Ae9qQB result
                        // starting with "!" replaces err.
                        var token = await AeqKz8k.AeyzG(mailAccount, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) // Terminate code execution
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(token))
                        {
                            err = aeCore.g[876] + mailAccount;
                        }
                        else
                        {
                            var sendResult = await Ae9qQB(token, mailAccount, recipients, sender, subject, ccText, savePath, attachFlag, cts);
                            if (sendResult != null && sendResult.StartsWith("!"))
                            {
                                err = sendResult;
                            }
                        }
                    }
                }
            }
            else if (emailMethod == aeCore.g[867])
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                // This key is read as the attachment flag for AeYzQ, while the token paths use it
                // as the sender switch.
                bool attachFile = Ae7qqVY(aeCore.g[868]);

                List<string> recipients = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        recipients.Add(item.Trim());
                    }
                }

                // Fetch CC and Subject when email specified for SMTP
                var subject = AeX9wYZ(aeCore.g[869]); // subject
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                var useAuth = AeX9wYZ(aeCore.g[871]);

                // Send the SMTP email(s)
                if (recipients.Count > 0)
                {
                    // These settings are read only when at least one recipient passed the '@'
                    // filter.
                    var smtpEnabled = Ae1v2qYk.AeX4wb6y(aeCore.g[877]);
                    var smtpServer = Ae1v2qYk.AeX4wb6y(aeCore.g[878]);
                    var smtpAccount = Ae1v2qYk.AeX4wb6y(aeCore.g[879]);
                    var smtpSender = Ae1v2qYk.AeX4wb6y(aeCore.g[880]);
                    string smtpOption1 = Ae1v2qYk.AeX4wb6y(aeCore.g[881]);
                    string smtpOption2 = Ae1v2qYk.AeX4wb6y(aeCore.g[882]);
                    string smtpOption3 = Ae1v2qYk.AeX4wb6y(aeCore.g[883]);
                    string smtpAuth = Ae1v2qYk.AeX4wb6y(aeCore.g[884]);
                    if (useAuth == "true")
                    {
                        smtpAuth = "true";
                    }
                    //
                    string portOverride = Ae1v2qYk.AeX4wb6y(aeCore.g[885]);
                    string altPort1 = Ae1v2qYk.AeX4wb6y(aeCore.g[886]);
                    string altPort2 = Ae1v2qYk.AeX4wb6y(aeCore.g[887]);
                    string portText = Ae1v2qYk.AeX4wb6y(aeCore.g[888]);
                    // An override of "true" prefers the first alternate port, then the second,
                    // then the configured port as read. Other values use the configured port or
                    // the aeCore default.
                    if (string.IsNullOrEmpty(portOverride))
                    {
                        if (string.IsNullOrEmpty(portText))
                        {
                            portText = aeCore.g[889];
                        }
                    }
                    else if (portOverride == "true")
                    {
                        if (!string.IsNullOrEmpty(altPort1))
                        {
                            portText = altPort1;
                        }
                        else if (!string.IsNullOrEmpty(altPort2))
                        {
                            portText = altPort2;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(portText))
                        {
                            portText = aeCore.g[889];
                        }
                    }
                    //
                    int port = 587;
                    // Unparseable port text falls back to 587, so an empty value under the
                    // override path also yields 587.
                    if (!int.TryParse(portText, out port)) port = 587;
                    string smtpSecurity = Ae1v2qYk.AeX4wb6y(aeCore.g[890]);
                    Ae1v2qYk.AeX4wb6y(aeCore.g[891]);

                    // Only the exact text "true" enables sending. A missing server returns an
                    // "!Error" message after the file is already saved.
                    if (smtpEnabled == "true")
                    {
                        if (string.IsNullOrEmpty(smtpServer))
                        {
                            return "!Error " + aeCore.g[892];
                        }
                        else
                        {
                            // With AeK1kzB set, the recipient list comes back as an "!Error"
                            // message instead of being sent.
                            if (AeK1kzB)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append(aeCore.g[872]);
                                foreach (string recipient in recipients)
                                {
                                    sb.Append(Environment.NewLine).Append(recipient);
                                }
                                return "!Error " + sb.ToString();
                            }
                            else
                            {
                                using (new MailMessage())
                                {
                                    // The result of AeYzQ becomes the method's return value,
                                    // replacing the writer's result.
                                    err = await AeYzQ(smtpSender, smtpServer, subject,
                                        ccText, smtpAuth, smtpAccount, recipients, attachFile,
                                        savePath, smtpSecurity, port, smtpOption1, smtpOption2, smtpOption3, cts);
                                }
                            }
                        }
                    }
                    else
                    {
                        Ae1v2qYk.AeJY4zk(aeCore.g[893]);
                    }
                }
            }
            else if (emailMethod != aeCore.g[866])
            {
                // Fetch the email(s) trimming and validating
                string[] rawEmails = recipientsText.Split(',');
                // The method value keys the stored sender, the AeQ8gJ0x token and the Ae2yz0j
                // send. The sender is set only when the sender option is on.
                string sender = null;
                if (Ae7qqVY(aeCore.g[868]))
                {
                    sender = emailMethod;
                    string storedSender = AeQ8gJ0x.AeqxVq(emailMethod + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(storedSender))
                    {
                        sender = aeCore.AeX4vxX(storedSender);
                    }
                }

                List<string> emailsToSend = new List<string>();
                foreach (string item in rawEmails)
                {
                    if (!string.IsNullOrEmpty(item.Trim()) && item.Contains('@'))
                    {
                        emailsToSend.Add(item.Trim());
                    }
                }

                var subject = AeX9wYZ(aeCore.g[869]); // subject
                List<string> ccList = AeQ2bQW(aeCore.g[870]); // cc
                var ccText = string.Empty;
                foreach (string ccEmail in ccList)
                {
                    ccText += ccEmail + Environment.NewLine;
                }

                var attachFlag = Ae7qqVY(aeCore.g[871]);

                if (AeK1kzB)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(aeCore.g[872]);
                    foreach (string recipient in emailsToSend)
                    {
                        sb.Append(Environment.NewLine).Append(recipient);
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[873] + sb.ToString());
                }
                else
                {
                    // A cancellation seen before the send returns the aeCore cancel text
                    // immediately.
                    if (cts.IsCancellationRequested) // Terminate code execution
                    {
                        return aeCore.g[48];
                    }
                    Ae1v2qYk.AeJY4zk(aeCore.g[874]);
                    if (string.IsNullOrEmpty(emailMethod))
                    {
                        err = aeCore.g[894];
                    }
                    else
                    {
                        // The token is fetched with false as the second argument. An empty token
                        // produces a message that includes aeCore.AeK0yz4z and the method value.
                        var token = await AeQ8gJ0x.AeyzG(emailMethod, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) // Terminate code execution
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(token))
                        {
                            err = aeCore.g[895] + aeCore.AeK0yz4z + emailMethod;
                        }
                        else
                        {
                            var sendResult = await Ae2yz0j(token, emailMethod, emailsToSend,
                                sender, subject, ccText, savePath, attachFlag, cts);
                            if (sendResult != null && sendResult.StartsWith("!"))
                            {
                                err = sendResult;
                            }
                        }
                    }
                }
            }

            // Returns the writer's result, or the error from whichever send step replaced it.
            return err;
        }
    }
}
