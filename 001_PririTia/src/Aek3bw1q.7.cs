/*
 * Writes an output file based on the current source file, can mail it, and rebuilds a shared
 * current table from one chosen column. AeqY7x8v and Aeqvk9z run the same pipeline. They validate
 * a source name, choose an output folder and build a cleaned name that may carry a date stamp.
 * They then delete any old file, write through Aej7vwX, and pick one of three mail routes from
 * values read through AexyyQ and Aeqybb. AeqY7x8v writes with Ae8j0g4gk and a fixed suffix, while
 * Aeqvk9z writes with Aeq2ggK and keeps the source extension. AexXgg reads and replaces the
 * aeTable stored under "ᴁ Current Table" in Ae9kjWb, so later calls see the table it produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// <summary>
        /// Writes the output file for the current source and then handles mail. It returns the
        /// message of the first early exit, or else err, which is null unless a mail step recorded
        /// a failure.
        /// </summary>
        async Task<string> AeqY7x8v(string p, CancellationTokenSource cts)
        {
            // err holds only a failure from the mail step. It stays null when no mail route runs
            // or when a route reports nothing that starts with '!'.
            string err = null;

            string fileName = AejjZy;
            // For GoogleSheets sources, AejjZy is not used as the name. A name is built in the
            // aeCore.Aeq4xZG folder from Ae9v1zV9x plus the g[773] suffix, so the checks below see
            // a path with both a folder and an extension.
            if (Aej7vwX.Ae5vZvk == AexgGG.Ae8x1bJK.GoogleSheets)
            {
                fileName = Path.Combine(aeCore.Aeq4xZG, Aej7vwX.Ae9v1zV9x + aeCore.g[773]);
            }

            // Check if valid file name
            if (string.IsNullOrEmpty(fileName) || !fileName.Contains(Path.DirectorySeparatorChar) || fileName.EndsWith(Path.DirectorySeparatorChar) || !fileName.Contains('.') || fileName.EndsWith('.'))
            {
                // The name must contain a directory separator that is not at the end and a dot
                // that is not at the end. A full path to sheet.xlsx passes, while a bare
                // sheet.xlsx, or a name ending in '.' or in a separator, returns g[774].
                return aeCore.g[774];
            }

            // Save File path
            string aeInfoFilePath = AexyyQ(aeCore.g[775]);
            // The folder value has two special cases. g[776] reuses the folder part of AejjZy, and
            // g[777] takes the folder from AeV3zk2j.Ae5xY4bw(g[778]). Any other value is used as
            // the folder itself.
            if (aeInfoFilePath == aeCore.g[776])
            {
                // LastIndexOf plus one keeps the trailing separator. With no separator the index
                // is -1, so Substring(0, 0) gives an empty string, which the next check replaces.
                aeInfoFilePath = AejjZy.Substring(0, AejjZy.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }
            else if(aeInfoFilePath == aeCore.g[777])
            {
                aeInfoFilePath = AeV3zk2j.Ae5xY4bw(aeCore.g[778]);
            }

            // If empty path
            if (string.IsNullOrEmpty(aeInfoFilePath))
            {
                // An empty folder from any of the three routes falls back to aeCore.Aeq4xZG.
                aeInfoFilePath = aeCore.Aeq4xZG;
            }

            if (!Directory.Exists(aeInfoFilePath))
            {
                // The folder is not created here. A missing folder stops the method with g[779]
                // followed by the folder path.
                return aeCore.g[779] + aeInfoFilePath;
            }
            // This is the budget for the name plus its stamp: 213 minus the folder length. An
            // 11-character folder leaves 202 characters. The full path is checked again against
            // 218 after Path.Combine.
            int maxFileName = 213 - aeInfoFilePath.Length;

            // Parse DateTime String Format for File Name
            string aeInfoFileNewName = AexyyQ(aeCore.g[734]);

            // The default stamp is a dash plus today's date in yyyy-MM-dd form, 11 characters in
            // all. It is used when the name value is g[776] or empty.
            string dtStamp = '-' + DateTime.Today.ToString("yyyy-MM-dd");
            string aeInfoFileName = Path.GetFileName(fileName);
            // The dot test is repeated on the bare file name because the earlier check can be met
            // by a dot in a folder name, such as a folder v1.2 holding a file with no extension.
            if (!aeInfoFileName.Contains('.'))
            {
                return aeCore.g[774];
            }
            // GetExtension returns the last dot and what follows, such as .xlsx. Here it is used
            // only to strip an extension typed into the configured name.
            string aeInfoFileExt = Path.GetExtension(fileName);

            // The value g[776] means the source base name plus the default stamp, with no custom
            // stamp and no cut to length.
            if (aeInfoFileNewName == aeCore.g[776])
            {
                aeInfoFileNewName = aeInfoFileName.Substring(0, aeInfoFileName.LastIndexOf('.')) + dtStamp;
            }
            else
            {
                // An empty value falls back to the same default name. The steps below still run on
                // it, so with the g[780] flag on, the custom stamp is added after the default one.
                if (string.IsNullOrEmpty(aeInfoFileNewName))
                {
                    aeInfoFileNewName = aeInfoFileName.Substring(0, aeInfoFileName.LastIndexOf('.')) + dtStamp;
                }

                if (aeInfoFileNewName.EndsWith(aeInfoFileExt))
                {
                    // IndexOf cuts at the first place the extension appears, so a configured
                    // data.xlsx.xlsx becomes data.
                    aeInfoFileNewName = aeInfoFileNewName.Substring(0, aeInfoFileNewName.IndexOf(aeInfoFileExt));
                }

                // With the g[780] flag, the name gets a stamp in the format read through g[781],
                // or yyyy-MM-dd when that value is empty.
                if (AeQ1qQW(aeCore.g[780]))
                {
                    string inDTString = AexyyQ(aeCore.g[781]);
                    if (string.IsNullOrEmpty(inDTString))
                    {
                        inDTString = "yyyy-MM-dd";
                    }

                    // The format is free text passed to DateTime.ToString. Characters such as ':'
                    // from HH:mm land in the name and are turned into spaces by the replacement
                    // step below.
                    dtStamp = '-' + DateTime.Today.ToString(inDTString);

                    // Max file name character check and add time stamp
                    if (aeInfoFileNewName.Length > maxFileName - dtStamp.Length)
                    {
                        // Cuts the name so that name plus stamp fits maxFileName. With 202 allowed
                        // and an 11-character stamp, a 250-character name is cut to 191 and
                        // reaches 202 once the stamp is added.
                        aeInfoFileNewName = aeInfoFileNewName.Substring(0, maxFileName - dtStamp.Length);
                    }
                    aeInfoFileNewName += dtStamp;
                }
            }

            // Replace special characters from Get Info file name
            aeInfoFileNewName = aeInfoFileNewName.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();

            //Write output
            string aeInfoFile = Path.Combine(aeInfoFilePath, aeInfoFileNewName + aeCore.g[782]);

            // The replacement above turns ' $ : ; , / \ [ ] ! into spaces and trims the ends. The
            // combined path of folder, name and g[782] suffix must still be at most 218
            // characters, or g[783] is returned.
            if (aeInfoFile.Length > 218)
            {
                return aeCore.g[783];
            }

            // Both flags are read before the write and passed to Ae8j0g4gk along with the output
            // path.
            bool dumpTables = AeQ1qQW(aeCore.g[784]);
            bool dumpColumns = AeQ1qQW(aeCore.g[785]);

            // Awaiting a 50 ms delay yields to the calling context before the delete and the write
            // start.
            await Task.Delay(50);
            try
            {
                //Remove file if it exists
                if (System.IO.File.Exists(aeInfoFile))
                {
                    // Deleting first means the write starts with no file at that path. An
                    // exception from the delete is reported by the same catch as a failed write.
                    System.IO.File.Delete(aeInfoFile);
                }

                // Save Info Report
                await Aej7vwX.Ae8j0g4gk(aeInfoFile, dumpTables, dumpColumns, cts);
            }
            catch (Exception ex)
            {
                // Any exception here returns '!Error ' plus g[786] plus the exception message, so
                // no mail route runs for a file that was not written.
                return "!Error " + aeCore.g[786] + ex?.Message;
            }

            // Send Email 
            string aeInfoEmailStatus = AexyyQ(aeCore.g[787]);
            // Three values pick the mail route: the g[787] status, the g[788] value used below as
            // the name given to AebWK, and the comma-separated recipient text read through Aeqybb.
            string aeInfoEmailSubject = AexyyQ(aeCore.g[788]);
            string aeInfoEmailTo = Aeqybb(aeCore.g[789]);
            // An empty status is inferred from the recipients. No recipients gives g[790], which
            // sends nothing unless the g[788] value is set. Any recipient text gives g[791], the
            // SMTP route.
            if (string.IsNullOrEmpty(aeInfoEmailStatus))
            {
                if (string.IsNullOrEmpty(aeInfoEmailTo))
                {
                    aeInfoEmailStatus = aeCore.g[790];
                }
                else
                {
                    aeInfoEmailStatus = aeCore.g[791];
                }
            }

            // Route one: a non-empty g[788] value takes priority over the status. It sends through
            // Ae1qXVv.AebWK and AeqQ2k, using that value as the name.
            if (!string.IsNullOrEmpty(aeInfoEmailSubject))
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');

                string? base64Logo = null;
                // With the g[792] flag, base64Logo starts as the name itself. It is replaced by
                // aeCore.Ae2xkXj of the Ae1qXVv.Aeqx2zQ result for the name plus g[20] when that
                // result is not empty. Without the flag it stays null.
                if (AeQ1qQW(aeCore.g[792]))
                {
                    base64Logo = aeInfoEmailSubject;
                    string lic = Ae1qXVv.Aeqx2zQ(aeInfoEmailSubject + aeCore.g[20]);
                    if (!string.IsNullOrEmpty(lic))
                    {
                        base64Logo = aeCore.Ae2xkXj(lic);
                    }
                }

                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    // Each entry is trimmed and kept only if it is non-empty and contains '@'.
                    // Three entries, one blank and one without '@', leave a single address.
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (string s in aeInfoEmailAttachments)
                {
                    // A newline follows every entry, including the last, so two entries give A,
                    // newline, B, newline. An empty list gives an empty string.
                    AeEmailAttachments += s + System.Environment.NewLine;
                }

                bool AeSendZipped = AeQ1qQW(aeCore.g[795]);

                // When Ae5k1jG9v is set, nothing is sent. The kept recipients are logged through
                // Ae8jBqQ, one per line after g[796], and err stays null.
                if (Ae5k1jG9v)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append(aeCore.g[796]);
                    foreach (var address in ccAddresses)
                    {
                        str.Append(Environment.NewLine).Append(address);
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[797] + str.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        // A cancellation requested before the lookup returns g[47] at once.
                        return aeCore.g[47];
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[798]);
                    if (string.IsNullOrEmpty(aeInfoEmailSubject))
                    {
                        err = aeCore.g[799];
                    }
                    else
                    {
                        // AebWK turns the name into a path. A cancellation during that call takes
                        // priority over an empty result and gives g[47]. An empty result gives
                        // g[800] followed by the name.
                        string? AeInfoTemplatePath = await Ae1qXVv.AebWK(aeInfoEmailSubject, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[47];
                        }
                        else if (string.IsNullOrEmpty(AeInfoTemplatePath))
                        {
                            err = aeCore.g[800] + aeInfoEmailSubject;
                        }
                        else
                        {
                            string emailErr = await AeqQ2k(
                                AeInfoTemplatePath,
                                aeInfoEmailSubject,
                                ccAddresses,
                                base64Logo,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                aeInfoFile,
                                AeSendZipped,
                                cts);

                            if (emailErr != null)
                            {
                                // Only a result starting with '!' counts as an error, the same
                                // prefix this method uses for its own failures. Any other text
                                // from AeqQ2k is dropped and err stays null.
                                if (emailErr.StartsWith('!'))
                                {
                                    err = emailErr;
                                }
                            }
                        }
                    }
                }
            }
            else if (aeInfoEmailStatus == aeCore.g[791])
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');

                // Route two, for status g[791], builds and sends the message through Ae1byB with
                // connection values read from AeV3zk2j. Here the logo flag is passed on as a bool
                // instead of being resolved into text.
                bool useaeLogo = AeQ1qQW(aeCore.g[792]);
                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (var s in aeInfoEmailAttachments)
                {
                    AeEmailAttachments += s + System.Environment.NewLine;
                }
                // In this route the zip value stays text and is compared with the exact string
                // true below.
                string AeSendZipped = AexyyQ(aeCore.g[795]);

                // With no valid recipient this route does nothing and err stays null.
                if (ccAddresses.Count > 0)
                {
                    // Setup
                    string sendMailString = AeV3zk2j.Ae5xY4bw(aeCore.g[801]);
                    string aeFromAddress = AeV3zk2j.Ae5xY4bw(aeCore.g[802]);
                    string aePassword = AeV3zk2j.Ae5xY4bw(aeCore.g[803]);
                    string aeDisplayName = AeV3zk2j.Ae5xY4bw(aeCore.g[804]);
                    string theSMTPServer = AeV3zk2j.Ae5xY4bw(aeCore.g[805]);
                    string theBasicToken = AeV3zk2j.Ae5xY4bw(aeCore.g[806]);
                    string theOAuthToken = AeV3zk2j.Ae5xY4bw(aeCore.g[807]);
                    string sendMailSSL = AeV3zk2j.Ae5xY4bw(aeCore.g[808]);

                    if (AeSendZipped == "true")
                    {
                        // A zip value of true forces sendMailSSL to true, whatever its own setting
                        // says.
                        sendMailSSL = "true";
                    }

                    // Send Mail Port and SSL setup
                    string sendMailTLSCheck = AeV3zk2j.Ae5xY4bw(aeCore.g[809]);
                    string sendMailTLSPort = AeV3zk2j.Ae5xY4bw(aeCore.g[810]);
                    string sendMailSSLPort = AeV3zk2j.Ae5xY4bw(aeCore.g[811]);
                    string sendMailPort = AeV3zk2j.Ae5xY4bw(aeCore.g[812]);

                    // Port choice depends on the TLS value. If it is empty, the plain port or the
                    // g[813] default is used. If it is true, the TLS port is used, else the SSL
                    // port, else the plain port as read. Any other text gives the plain port or
                    // the default. For example, TLS true with an empty TLS port and SSL port 465
                    // gives 465.
                    if (string.IsNullOrEmpty(sendMailTLSCheck))
                    {
                        if (string.IsNullOrEmpty(sendMailPort))
                        {
                            sendMailPort = aeCore.g[813];
                        }
                    }
                    else if (sendMailTLSCheck == "true")
                    {     // Use TLS
                        if (!string.IsNullOrEmpty(sendMailTLSPort))
                        {
                            sendMailPort = sendMailTLSPort;
                        }
                        else if (!string.IsNullOrEmpty(sendMailSSLPort))
                        {
                            sendMailPort = sendMailSSLPort;
                        }
                    }
                    else // Do Not Use TLS
                    {
                        if (string.IsNullOrEmpty(sendMailPort))
                        {
                            sendMailPort = aeCore.g[813];
                        }
                    }
                    int port = 587;         // Default email port
                    if (!int.TryParse(sendMailPort, out port))
                    {
                        // TryParse sets port to 0 when it fails, so 587 is restored. Empty or
                        // non-numeric port text ends up as 587.
                        port = 587;
                    }
                    string subject = AeV3zk2j.Ae5xY4bw(aeCore.g[814]);
                    AeV3zk2j.Ae5xY4bw(aeCore.g[815]);

                    // Mail is sent only when the g[801] value is exactly true. Otherwise g[817] is
                    // logged and err stays null.
                    if (sendMailString == "true")
                    {
                        // Valid Send Mail address
                        if (string.IsNullOrEmpty(aeFromAddress))
                        {
                            // A missing sender address stops the method with '!Error ' plus
                            // g[816], even though the file is already written.
                            return "!Error " + aeCore.g[816];
                        }
                        // Skip Email
                        else if (Ae5k1jG9v)
                        {
                            StringBuilder str = new StringBuilder();
                            str.Append(aeCore.g[796]);
                            foreach (var address in ccAddresses)
                            {
                                str.Append(Environment.NewLine).Append(address);
                            }
                            // In this route a set Ae5k1jG9v returns the recipient list as '!Error
                            // ' text. The other two routes only log that list.
                            return "!Error " + str.ToString();
                        }
                        else
                        {
                            using MailMessage mailMessage = new System.Net.Mail.MailMessage();
                            // Ae1byB gets every connection value plus the output file. Its result
                            // becomes err directly, without the '!' filter the other routes apply.
                            err = await Ae1byB(
                                aeDisplayName,
                                aeFromAddress,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                sendMailSSL,
                                aePassword,
                                ccAddresses,
                                useaeLogo,
                                aeInfoFile,
                                subject,
                                port,
                                theSMTPServer,
                                theBasicToken,
                                theOAuthToken,
                                cts);
                        }
                    }
                    else
                    {
                        AeV3zk2j.Ae8jBqQ(aeCore.g[817]);
                    }
                }
            }
            else if (aeInfoEmailStatus != aeCore.g[790])
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');

                // Route three: any other status that is not g[790] is itself the name passed to
                // Aeqw8bb.AebWK and AebyY. It works like route one, with Aeqw8bb in place of
                // Ae1qXVv.
                string? base64Logo = null;
                if (AeQ1qQW(aeCore.g[792]))
                {
                    base64Logo = aeInfoEmailStatus;
                    string lic = Aeqw8bb.Aeqx2zQ(aeInfoEmailStatus + aeCore.g[20]);
                    if (!string.IsNullOrEmpty(lic))
                    {
                        base64Logo = aeCore.Ae2xkXj(lic);
                    }
                }

                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    // Recipients are filtered with the same trim and '@' rule as in route one.
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (var s in aeInfoEmailAttachments)
                {
                    AeEmailAttachments += s + System.Environment.NewLine;
                }
                bool AeSendZipped = AeQ1qQW(aeCore.g[795]);

                // Same log-only behaviour as route one when Ae5k1jG9v is set.
                if (Ae5k1jG9v)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append(aeCore.g[796]);
                    foreach (var address in ccAddresses)
                    {
                        str.Append(Environment.NewLine).Append(address);
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[797] + str.ToString());
                }
                else
                {
                    // Cancellations supported
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[798]);
                    if (string.IsNullOrEmpty(aeInfoEmailStatus))
                    {
                        err = aeCore.g[818];
                    }
                    else
                    {
                        // As in route one, a cancellation takes priority over an empty path when
                        // setting err.
                        string? AeInfoTemplatePath = await Aeqw8bb.AebWK(aeInfoEmailStatus, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[47];
                        }
                        else if (string.IsNullOrEmpty(AeInfoTemplatePath))
                        {
                            // The error names the missing template, with MessageSeparator placed between
                            // the message and the name.
                            err = aeCore.g[819] + aeCore.MessageSeparator + aeInfoEmailStatus;
                        }
                        else
                        {
                            string emailErr = await AebyY(
                                AeInfoTemplatePath,
                                aeInfoEmailStatus,
                                ccAddresses,
                                base64Logo,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                aeInfoFile,
                                AeSendZipped,
                                cts);

                            // Only a '!'-prefixed result from AebyY is kept as err.
                            if (emailErr != null)
                            {
                                if (emailErr.StartsWith('!'))
                                {
                                    err = emailErr;
                                }
                            }
                        }
                    }
                }
            }

            // Null here means the file was written and either no mail route ran or none recorded
            // an error.
            return err;
        }
        /// <summary>
        /// Runs the same pipeline as AeqY7x8v with three differences. The file is written by
        /// Aej7vwX.Aeq2ggK, it keeps the source file's own extension, and an error text from that
        /// write is returned before any mail route.
        /// </summary>
        async Task<string> Aeqvk9z(string p, System.Threading.CancellationTokenSource cts)
        {
            string fileName = AejjZy;
            if (Aej7vwX.Ae5vZvk == AexgGG.Ae8x1bJK.GoogleSheets)
            {
                // GoogleSheets sources get a composed name, the same as in AeqY7x8v.
                fileName = Path.Combine(aeCore.Aeq4xZG, Aej7vwX.Ae9v1zV9x + aeCore.g[773]);
            }

            // Check if valid file name
            if (string.IsNullOrEmpty(fileName) || !fileName.Contains(Path.DirectorySeparatorChar) || fileName.EndsWith(Path.DirectorySeparatorChar) || !fileName.Contains('.') || fileName.EndsWith('.'))
            {
                // Uses the same separator and dot rules as AeqY7x8v.
                return aeCore.g[774];
            }

            // Save File path
            string aeInfoFilePath = AexyyQ(aeCore.g[775]);
            if (aeInfoFilePath == aeCore.g[776])
            {
                // The g[776] case keeps the folder part of AejjZy, including its separator.
                aeInfoFilePath = AejjZy.Substring(0, AejjZy.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }
            else if (aeInfoFilePath == aeCore.g[777])
            {
                aeInfoFilePath = AeV3zk2j.Ae5xY4bw(aeCore.g[778]);
            }

            // If empty path
            if (string.IsNullOrEmpty(aeInfoFilePath))
            {
                aeInfoFilePath = aeCore.Aeq4xZG;
            }

            if (!Directory.Exists(aeInfoFilePath))
            {
                // A missing folder is reported, not created.
                return aeCore.g[779] + aeInfoFilePath;
            }
            // Same 213-character budget for name plus stamp as in AeqY7x8v.
            int maxFileName = 213 - aeInfoFilePath.Length;

            // Parse DateTime String Format for File Name
            string aeInfoFileNewName = AexyyQ(aeCore.g[734]);
            string dtStamp = '-' + DateTime.Today.ToString("yyyy-MM-dd");
            string aeInfoFileName = Path.GetFileName(fileName);
            if (!aeInfoFileName.Contains('.'))
            {
                return aeCore.g[774];
            }
            // The extension is taken from the last dot of the source name, dot included, so
            // book.xlsx gives .xlsx. It becomes the output file's extension.
            string aeInfoFileExt = aeInfoFileName.Substring(aeInfoFileName.LastIndexOf('.'));

            if (aeInfoFileNewName == aeCore.g[776])
            {
                aeInfoFileNewName = aeInfoFileName.Substring(0, aeInfoFileName.LastIndexOf('.')) + dtStamp;
            }
            else
            {
                if (string.IsNullOrEmpty(aeInfoFileNewName))
                {
                    aeInfoFileNewName = aeInfoFileName.Substring(0, aeInfoFileName.LastIndexOf('.')) + dtStamp;
                }

                // The extension is searched for in the lowercased name, so a configured Book.xlsx
                // is cut to Book. A match further in, as in a.xlsx.bak, also cuts there.
                int index = aeInfoFileNewName.ToLower().IndexOf(aeInfoFileExt);
                // An index of 0, a name that is only the extension, leaves the name unchanged.
                if (index > 0)
                {
                    aeInfoFileNewName = aeInfoFileNewName.Substring(0, index);
                }

                if (AeQ1qQW(aeCore.g[780]))
                {
                    string inDTString = AexyyQ(aeCore.g[781]);
                    if (string.IsNullOrEmpty(inDTString))
                    {
                        inDTString = "yyyy-MM-dd";
                    }

                    // A custom format can produce characters that the replacement step below turns
                    // into spaces.
                    dtStamp = '-' + DateTime.Today.ToString(inDTString);

                    // Max file name character check and add time stamp
                    if (aeInfoFileNewName.Length > maxFileName - dtStamp.Length)
                    {
                        // Cuts the name so that name plus stamp fits maxFileName, as in AeqY7x8v.
                        aeInfoFileNewName = aeInfoFileNewName.Substring(0, maxFileName - dtStamp.Length);
                    }
                    aeInfoFileNewName += dtStamp;
                }
            }

            // Replace special characters from Get Info file name
            aeInfoFileNewName = aeInfoFileNewName.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();

            //Write output
            string aeInfoFile = Path.Combine(aeInfoFilePath, aeInfoFileNewName + aeInfoFileExt);

            // The 218-character limit counts the kept source extension.
            if (aeInfoFile.Length > 218)
            {
                return aeCore.g[783];
            }

            await Task.Delay(50);
            // err is declared before the try so the write result can be returned and reused by the
            // mail routes. Past the try it is null or empty.
            string err;
            try
            {
                // Remove file if it exists
                if (System.IO.File.Exists(aeInfoFile))
                {
                    System.IO.File.Delete(aeInfoFile);
                }

                // Save file
                err = await Aej7vwX.Aeq2ggK(aeInfoFile, cts);
                if(!string.IsNullOrEmpty(err))
                {
                    // A non-empty result from Aeq2ggK is returned as it is, and no mail route
                    // runs.
                    return err;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the delete or the write returns '!Error ' plus g[786] plus
                // the message.
                return "!Error " + aeCore.g[786] + ex?.Message;
            }

            // Send Email 
            string aeInfoEmailStatus = AexyyQ(aeCore.g[787]);
            string aeInfoEmailSubject = AexyyQ(aeCore.g[788]);
            string aeInfoEmailTo = Aeqybb(aeCore.g[789]);
            // An empty status is inferred from the recipient text, the same as in AeqY7x8v.
            if (string.IsNullOrEmpty(aeInfoEmailStatus))
            {
                if (string.IsNullOrEmpty(aeInfoEmailTo))
                {
                    aeInfoEmailStatus = aeCore.g[790];
                }
                else
                {
                    aeInfoEmailStatus = aeCore.g[791];
                }
            }

            // Route one, keyed on a non-empty g[788] value, behaves as in AeqY7x8v.
            if (!string.IsNullOrEmpty(aeInfoEmailSubject))
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');


                string? base64Logo = null;
                if (AeQ1qQW(aeCore.g[792]))
                {
                    base64Logo = aeInfoEmailSubject;
                    string lic = Ae1qXVv.Aeqx2zQ(aeInfoEmailSubject + aeCore.g[20]);
                    if (!string.IsNullOrEmpty(lic))
                    {
                        base64Logo = aeCore.Ae2xkXj(lic);
                    }
                }

                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (string s in aeInfoEmailAttachments)
                {
                    AeEmailAttachments += s + System.Environment.NewLine;
                }

                bool AeSendZipped = AeQ1qQW(aeCore.g[795]);

                // When Ae5k1jG9v is set, recipients are only logged.
                if (Ae5k1jG9v)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append(aeCore.g[796]);
                    foreach (var address in ccAddresses)
                    {
                        str.Append(Environment.NewLine).Append(address);
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[797] + str.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[798]);
                    if (string.IsNullOrEmpty(aeInfoEmailSubject))
                    {
                        err = aeCore.g[799];
                    }
                    else
                    {
                        // Cancellation takes priority, then an empty path gives g[800] followed by
                        // the name.
                        string? AeInfoTemplatePath = await Ae1qXVv.AebWK(aeInfoEmailSubject, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[47];
                        }
                        else if (string.IsNullOrEmpty(AeInfoTemplatePath))
                        {
                            err = aeCore.g[800] + aeInfoEmailSubject;
                        }
                        else
                        {
                            string emailErr = await AeqQ2k(
                                AeInfoTemplatePath,
                                aeInfoEmailSubject,
                                ccAddresses,
                                base64Logo,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                aeInfoFile,
                                AeSendZipped,
                                cts);

                            if (emailErr != null)
                            {
                                // Only '!'-prefixed text from AeqQ2k becomes err.
                                if (emailErr.StartsWith('!'))
                                {
                                    err = emailErr;
                                }
                            }
                        }
                    }
                }
            }
            else if (aeInfoEmailStatus == aeCore.g[791])
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');

                bool useaeLogo = AeQ1qQW(aeCore.g[792]);
                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (var s in aeInfoEmailAttachments)
                {
                    AeEmailAttachments += s + System.Environment.NewLine;
                }
                string AeSendZipped = AexyyQ(aeCore.g[795]);

                // Route two does nothing without at least one valid recipient.
                if (ccAddresses.Count > 0)
                {
                    // Setup
                    string sendMailString = AeV3zk2j.Ae5xY4bw(aeCore.g[801]);
                    string aeFromAddress = AeV3zk2j.Ae5xY4bw(aeCore.g[802]);
                    string aePassword = AeV3zk2j.Ae5xY4bw(aeCore.g[803]);
                    string aeDisplayName = AeV3zk2j.Ae5xY4bw(aeCore.g[804]);
                    string theSMTPServer = AeV3zk2j.Ae5xY4bw(aeCore.g[805]);
                    string theBasicToken = AeV3zk2j.Ae5xY4bw(aeCore.g[806]);
                    string theOAuthToken = AeV3zk2j.Ae5xY4bw(aeCore.g[807]);
                    string sendMailSSL = AeV3zk2j.Ae5xY4bw(aeCore.g[808]);

                    if (AeSendZipped == "true")
                    {
                        sendMailSSL = "true";
                    }

                    // Send Mail Port and SSL setup
                    string sendMailTLSCheck = AeV3zk2j.Ae5xY4bw(aeCore.g[809]);
                    string sendMailTLSPort = AeV3zk2j.Ae5xY4bw(aeCore.g[810]);
                    string sendMailSSLPort = AeV3zk2j.Ae5xY4bw(aeCore.g[811]);
                    string sendMailPort = AeV3zk2j.Ae5xY4bw(aeCore.g[812]);

                    if (string.IsNullOrEmpty(sendMailTLSCheck))
                    {
                        if (string.IsNullOrEmpty(sendMailPort))
                        {
                            sendMailPort = aeCore.g[813];
                        }
                    }
                    else if (sendMailTLSCheck == "true")
                    {     // Use TLS
                        if (!string.IsNullOrEmpty(sendMailTLSPort))
                        {
                            sendMailPort = sendMailTLSPort;
                        }
                        else if (!string.IsNullOrEmpty(sendMailSSLPort))
                        {
                            sendMailPort = sendMailSSLPort;
                        }
                    }
                    else // Do Not Use TLS
                    {
                        if (string.IsNullOrEmpty(sendMailPort))
                        {
                            sendMailPort = aeCore.g[813];
                        }
                    }
                    int port = 587;         // Default email port
                    // A failed parse leaves port at 0, so 587 is restored.
                    if (!int.TryParse(sendMailPort, out port))
                    {
                        port = 587;
                    }
                    string subject = AeV3zk2j.Ae5xY4bw(aeCore.g[814]);
                    AeV3zk2j.Ae5xY4bw(aeCore.g[815]);

                    // Sending requires the g[801] value to be exactly true.
                    if (sendMailString == "true")
                    {
                        // Valid Send Mail address
                        if (string.IsNullOrEmpty(aeFromAddress))
                        {
                            return "!Error " + aeCore.g[816];
                        }
                        // Skip Email
                        else if (Ae5k1jG9v)
                        {
                            StringBuilder str = new StringBuilder();
                            str.Append(aeCore.g[796]);
                            foreach (var address in ccAddresses)
                            {
                                str.Append(Environment.NewLine).Append(address);
                            }
                            return "!Error " + str.ToString();
                        }
                        else
                        {
                            using MailMessage mailMessage = new System.Net.Mail.MailMessage();
                            // The Ae1byB result becomes err without filtering.
                            err = await Ae1byB(
                                aeDisplayName,
                                aeFromAddress,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                sendMailSSL,
                                aePassword,
                                ccAddresses,
                                useaeLogo,
                                aeInfoFile,
                                subject,
                                port,
                                theSMTPServer,
                                theBasicToken,
                                theOAuthToken,
                                cts);
                        }
                    }
                    else
                    {
                        AeV3zk2j.Ae8jBqQ(aeCore.g[817]);
                    }
                }
            }
            else if (aeInfoEmailStatus != aeCore.g[790])
            {
                // Email Script File
                string[] toAddresses = aeInfoEmailTo.Split(',');

                string? base64Logo = null;
                // Route three resolves base64Logo from the status value through Aeqw8bb.
                if (AeQ1qQW(aeCore.g[792]))
                {
                    base64Logo = aeInfoEmailStatus;
                    string lic = Aeqw8bb.Aeqx2zQ(aeInfoEmailStatus + aeCore.g[20]);
                    if (!string.IsNullOrEmpty(lic))
                    {
                        base64Logo = aeCore.Ae2xkXj(lic);
                    }
                }

                List<string> ccAddresses = new List<string>();
                foreach (var address in toAddresses)
                {
                    if (!string.IsNullOrEmpty(address.Trim()) && address.Contains('@'))
                    {
                        ccAddresses.Add(address.Trim());
                    }
                }
                string aeInfoEmailBody = AexyyQ(aeCore.g[793]);

                List<string> aeInfoEmailAttachments = Aeq3vb2x(aeCore.g[794]);
                string AeEmailAttachments = string.Empty;
                foreach (var s in aeInfoEmailAttachments)
                {
                    AeEmailAttachments += s + System.Environment.NewLine;
                }
                bool AeSendZipped = AeQ1qQW(aeCore.g[795]);

                if (Ae5k1jG9v)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append(aeCore.g[796]);
                    foreach (var address in ccAddresses)
                    {
                        str.Append(Environment.NewLine).Append(address);
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[797] + str.ToString());
                }
                else
                {
                    // Cancellations supported
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[47];
                    }
                    AeV3zk2j.Ae8jBqQ(aeCore.g[798]);
                    if (string.IsNullOrEmpty(aeInfoEmailStatus))
                    {
                        err = aeCore.g[818];
                    }
                    else
                    {
                        // AebWK runs on the status value. Cancellation or an empty path is
                        // recorded in err.
                        string? AeInfoTemplatePath = await Aeqw8bb.AebWK(aeInfoEmailStatus, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[47];
                        }
                        else if (string.IsNullOrEmpty(AeInfoTemplatePath))
                        {
                            err = aeCore.g[819] + aeCore.MessageSeparator + aeInfoEmailStatus;
                        }
                        else
                        {
                            string emailErr = await AebyY(
                                AeInfoTemplatePath,
                                aeInfoEmailStatus,
                                ccAddresses,
                                base64Logo,
                                aeInfoEmailBody,
                                AeEmailAttachments,
                                aeInfoFile,
                                AeSendZipped,
                                cts);

                            if (emailErr != null)
                            {
                                // Only '!'-prefixed text from AebyY becomes err.
                                if (emailErr.StartsWith('!'))
                                {
                                    err = emailErr;
                                }
                            }
                        }
                    }
                }
            }

            // err is null or empty here unless a mail route recorded a failure.
            return err;
        }
        /// <summary>
        /// Replaces the shared current table with one built by AeQGkw from a chosen column, using
        /// flags, a delimiter and a column list read through AeQ1qQW, AexyyQ and Aeqybb. It returns
        /// null when the table is empty, when no obtain type matches, or when the new table is
        /// stored, and returns a message otherwise.
        /// </summary>
        async Task<string> AexXgg(string p, System.Threading.CancellationTokenSource cts)
        {
            aeTable theTable;
            if (!Ae9kjWb.ContainsKey("ᴁ Current Table"))
            {
                // The key is created on first use with a new aeTable bound to this instance, so
                // the lookup below cannot miss.
                Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
            }
            theTable = Ae9kjWb["ᴁ Current Table"];

            if (theTable.Aekjgx == 0)
            {
                // When Aekjgx is 0 the table is left alone and the method returns before any value
                // is read.
                return null;
            }

            string err = null;
            // dicCols maps column positions to names. The name search below reads it from 0 to
            // Count-1, so its keys are expected to be exactly those positions.
            Dictionary<int, string> dicCols = theTable.Aej0v9y5g;

            // Get parameters
            bool by_index = AeQ1qQW(aeCore.g[572]);
            bool get_columns = AeQ1qQW(aeCore.g[671]);
            bool dump_columns = AeQ1qQW(aeCore.g[820]);
            bool dump_tables = AeQ1qQW(aeCore.g[821]);
            string obtainType = AexyyQ(aeCore.g[739]);
            string theColumnsList = Aeqybb(aeCore.g[742]);
            string delimit = AexyyQ(aeCore.g[673]);
            // The g[674] value redirects to the value read through g[743]. The tokens g[677] to
            // g[683] then map, ignoring case, to space, comma, tab, g[681], newline and g[684].
            // Any other text is used literally as the delimiter.
            if (delimit.Equals(aeCore.g[674], StringComparison.OrdinalIgnoreCase))
            {
                delimit = AexyyQ(aeCore.g[743]);
            }
            if (delimit.Equals(aeCore.g[677], StringComparison.OrdinalIgnoreCase))
            {
                delimit = " ".ToString();
            }
            else if (delimit.Equals(aeCore.g[678], StringComparison.OrdinalIgnoreCase))
            {
                delimit = ",".ToString();
            }
            else if (delimit.Equals(aeCore.g[679], StringComparison.OrdinalIgnoreCase))
            {
                delimit = "\t";
            }
            else if (delimit.Equals(aeCore.g[680], StringComparison.OrdinalIgnoreCase))
            {
                delimit = aeCore.g[681];
            }
            else if (delimit.Equals(aeCore.g[682], StringComparison.OrdinalIgnoreCase))
            {
                delimit = "\n";
            }
            else if (delimit.Equals(aeCore.g[683], StringComparison.OrdinalIgnoreCase))
            {
                delimit = aeCore.g[684];
            }

            // Get Columns List from settings
            int colIndex = -1;
            // tableCols sets the upper bound for the index route.
            int tableCols = theTable.Aej0v9y5g.Count;
            if (by_index)
            {
                string aeGetInfoCol = AexyyQ(aeCore.g[575]);
                colIndex = aeCore.AeJgX2v(aeGetInfoCol);
                // AeJgX2v turns the text into a position. A result of -1, or any value at or past
                // the column count (such as 5 for a five-column table), returns g[604] with the
                // input after MessageSeparator.
                if (colIndex == -1 || colIndex >= tableCols)
                {
                    return aeCore.g[604] + aeCore.MessageSeparator + aeGetInfoCol;
                }
            }
            else
            {
                string aeGetInfoCol = AexyyQ(aeCore.g[603]);
                int nCols = dicCols.Count;
                for (int i = 0; i < nCols; i++)
                {
                    // Names are compared through ToLower and the first match wins, so with columns
                    // Id and ID the text id picks position 0.
                    if (aeGetInfoCol.ToLower() == dicCols[i].ToLower())
                    {
                        colIndex = i;
                        break;
                    }
                }
                if (colIndex == -1)
                {
                    // An unmatched name returns the same g[604] message as a bad index.
                    return aeCore.g[604] + aeCore.MessageSeparator + aeGetInfoCol;
                }
            }

            List<int> rgcsCols = new List<int>();
            if (!string.IsNullOrEmpty(theColumnsList))
            {
                string[] strArr = theColumnsList.Split(',');
                foreach (string items in strArr)
                {
                    int num = 0;
                    // Entries that int.TryParse accepts are kept, surrounding spaces allowed, and
                    // the rest are dropped, so 1, 3,x gives 1 and 3. The list is passed only to
                    // the g[751] overload.
                    if (int.TryParse(items, out num))
                    {
                        rgcsCols.Add(num);
                    }
                }
            }

            // Get table info
            if (obtainType.Equals(aeCore.g[673], StringComparison.Ordinal))
            {
                // obtainType is compared ordinally, so case must match exactly. g[673], g[751] and
                // g[822] each select an AeQGkw overload, and any other value leaves the table
                // unchanged.
                aeTable theAETable = await theTable.AeQGkw(colIndex, delimit, get_columns, dump_columns, dump_tables, cts);

                // AeQGkw returns a new aeTable. Only one with an empty AeVy7bq replaces the stored
                // table. A non-empty AeVy7bq is returned instead, and the earlier table stays in
                // place for later calls.
                if (string.IsNullOrEmpty(theAETable.AeVy7bq))
                {
                    Ae9kjWb["ᴁ Current Table"] = theAETable;
                }
                else
                {
                    return theAETable.AeVy7bq;
                }
            }
            else if (obtainType.Equals(aeCore.g[751], StringComparison.Ordinal))
            {
                // This overload also receives the parsed column positions.
                aeTable theAETable = await theTable.AeQGkw(colIndex, delimit, rgcsCols, get_columns, dump_columns, dump_tables, cts);

                if (string.IsNullOrEmpty(theAETable.AeVy7bq))
                {
                    Ae9kjWb["ᴁ Current Table"] = theAETable;
                }
                else
                {
                    return theAETable.AeVy7bq;
                }
            }
            else if (obtainType.Equals(aeCore.g[822], StringComparison.Ordinal))
            {
                // This overload takes only the column position and the get_columns flag. The
                // delimiter and dump flags are not passed to it.
                aeTable theAETable = await theTable.AeQGkw(colIndex, get_columns, cts);

                if (string.IsNullOrEmpty(theAETable.AeVy7bq))
                {
                    Ae9kjWb["ᴁ Current Table"] = theAETable;
                }
                else
                {
                    return theAETable.AeVy7bq;
                }
            }

            // err is never assigned in this method, so reaching this line returns null.
            return err;
        }
    }
}
