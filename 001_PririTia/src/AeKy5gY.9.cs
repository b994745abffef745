/*
 * Three async routines turn current settings into an output file and an optional mail run, and
 * they report failure as a returned string rather than an exception. Aeqyw5g and Ae5qV5gZ check
 * the source name, resolve an existing folder, build a cleaned and optionally dated file name,
 * hand the target path to Ae0j7bb4y, and then send mail. Ae2jVxv does only the mail part and
 * passes no path. Mail goes by template through Ae0qK4zz and AeqqB, directly through Ae5bG6g with
 * AevQbV settings, or by name through AeQgqw and AeyzZ. The AeKxGB flag replaces sending with a
 * recipient listing.
 */
using System.Collections.Generic;

namespace PririTia
{
    #region KY5 ==============================================================================================================
    public partial class AeKy5gY : System.ComponentModel.INotifyPropertyChanged
    {
        /*.******************************************************.*
         *                        EXCEL                          *
        *.******************************************************.*/
        private async System.Threading.Tasks.Task<string> Aeqyw5g(string p, System.Threading.CancellationTokenSource cts)
        {
            // err holds the first failure from the mail stage. The file stage returns its own
            // failures directly, so err is still null when mail handling starts.
            string err = null;
            #region Ae4jzy START =========================================================================
            // AeJJB5g contains full path and filename for the file to be saved.
            string sourcePath = AeJJB5g;


            // Local file path and name
            if (Ae0j7bb4y.AevQyW == AekZWy.Ae7xY4qX.GoogleSheets)
            {
                // When Ae0j7bb4y.AevQyW is GoogleSheets, the path in AeJJB5g is not the source.
                // The name becomes Ae0j7bb4y.Ae8v5qyY plus the suffix g[842], placed under
                // raldaDex.Ae3qx1vB. Only the file-name part of sourcePath is used later. The
                // folder step below still reads AeJJB5g, not sourcePath.
                sourcePath = System.IO.Path.Combine(raldaDex.Ae3qx1vB, Ae0j7bb4y.Ae8v5qyY + raldaDex.g[842]);
            }
            // The source must contain a dot that is not its last character, because both the name
            // before the last dot and the extension after it are used later. 'book' and 'book.'
            // both return g[843].
            if (string.IsNullOrEmpty(sourcePath) || !sourcePath.Contains('.') || sourcePath.EndsWith(char.ToString('.')))
            {
                return raldaDex.g[843];
            }
            #endregion //-----------------------------------------------------------------------------------

            #region AeGXv START ===========================================================================
            // The folder setting has two marker values. g[845] means take the folder of AeJJB5g,
            // and g[846] means read the folder from AevQbV under key g[847]. Any other value is
            // used as the folder itself.
            string folder = AeXW2bZ(raldaDex.g[844]);
            if (folder == raldaDex.g[845])
            {
                if (AeJJB5g.Contains('/'))
                {
                    // Keeps everything up to and including the last '/', so the folder ends with a
                    // separator: 'C:/out/book.xlsx' gives 'C:/out/'. Forward slashes are tried
                    // before backslashes, so a path that has both is cut at its last '/'.
                    folder = AeJJB5g.Substring(0, AeJJB5g.LastIndexOf('/') + 1);
                }
                else if (AeJJB5g.Contains('\\'))
                {
                    folder = AeJJB5g.Substring(0, AeJJB5g.LastIndexOf('\\') + 1);
                }
            }
            else if (folder == raldaDex.g[846])
            {
                // The folder read from AevQbV is used as read. When it is empty, the fallback
                // below applies.
                folder = AevQbV.AeXwVY(raldaDex.g[847]);
            }
            if (string.IsNullOrEmpty(folder))
            {
                // An empty or null folder, whether configured or resolved, falls back to
                // raldaDex.Ae3qx1vB.
                folder = raldaDex.Ae3qx1vB;
            }
            if (folder.StartsWith(raldaDex.g[848]))
            {
                // Folders that begin with the prefix g[848] are refused before any disk check. The
                // message g[849] is followed by the folder text.
                return raldaDex.g[849] + folder;
            }
            if (!System.IO.Directory.Exists(folder))
            {
                // The folder must already exist, because nothing here creates it. A missing folder
                // ends the run with g[850] and the folder text.
                return raldaDex.g[850] + folder;
            }
            #endregion //-----------------------------------------------------------------------------------

            #region AeSyWQ START ==========================================================================
            // Sets the length budget used when a date suffix is added below. For a 20-character
            // folder, maxNameLength is 193. A suffix of '-' plus a ten-character yyyy-MM-dd date
            // is 11 characters, so the name in front of it is cut to 182 characters.
            int maxNameLength = 213 - folder.Length;
            string dateSuffix, fileName, sourceName, extension, dateFormat;
            // The default suffix is a dash plus today's local date in yyyy-MM-dd form. It is used
            // whenever the name is derived from the source file.
            dateSuffix = "-" + System.DateTime.Today.ToString("yyyy-MM-dd");
            // The name setting g[805] holds either the marker g[845], nothing, or a name to use as
            // given.
            fileName = AeXW2bZ(raldaDex.g[805]);
            sourceName = System.IO.Path.GetFileName(sourcePath);
            // Path.GetFileName drops the folder part, so a dot that appears only in a folder name
            // passes the earlier check but fails here. For 'C:\v1.0\book', sourceName is 'book'
            // and g[843] is returned.
            if (!sourceName.Contains('.')) return raldaDex.g[843];
            // GetExtension includes the leading dot, for example '.xlsx' from 'book.xlsx'. Here it
            // serves only to strip a typed extension from the name, because the target path takes
            // its suffix from g[853].
            extension = System.IO.Path.GetExtension(sourcePath);

            if (fileName == raldaDex.g[845])
            {
                // With the marker value, the name is the source name without its extension plus
                // today's yyyy-MM-dd suffix, so 'book.xlsx' becomes 'book-' followed by the date.
                // This path skips the custom date option and the length cut.
                fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + dateSuffix;
            }
            else
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    // An empty name also falls back to the source name plus the default date
                    // suffix. The extension check and the date option below still apply to this
                    // generated name.
                    fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + dateSuffix;
                }
                if (fileName.EndsWith(extension))
                {
                    // Strips a typed extension, so 'Sales.xlsx' with extension '.xlsx' becomes
                    // 'Sales'. The cut is at the first place the extension text occurs. The match
                    // is case-sensitive, so 'Sales.XLSX' is kept whole.
                    fileName = fileName.Substring(0, fileName.IndexOf(extension));
                }
                // Flag g[851] turns on a dated name whose format is read from g[852].
                if (AeQq8v2x(raldaDex.g[851]))
                {
                    dateFormat = AeXW2bZ(raldaDex.g[852]);
                    // An empty format falls back to yyyy-MM-dd. Any other text is passed to
                    // DateTime.ToString as a custom format, so the suffix length depends on that
                    // format.
                    if (string.IsNullOrEmpty(dateFormat)) dateFormat = "yyyy-MM-dd";
                    dateSuffix = "-" + System.DateTime.Today.ToString(dateFormat);
                    // Only the part before the suffix is shortened, so the suffix is always kept.
                    // With maxNameLength 193 and an 11-character suffix, a 200-character name is
                    // cut to 182 and is 193 characters long with its suffix.
                    if (fileName.Length > maxNameLength - dateSuffix.Length)
                    {
                        fileName = fileName.Substring(0, maxNameLength - dateSuffix.Length);
                    }
                    fileName += dateSuffix;
                }
            }
            // Each quote, dollar sign, colon, semicolon, comma, slash, backslash, square bracket
            // and exclamation mark becomes a space, and then the ends are trimmed, so 'Q1: A/B!'
            // becomes 'Q1  A B'. Replacing the slashes keeps the name from adding subfolders to
            // the path.
            fileName = fileName.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ')
                .Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            #endregion //-----------------------------------------------------------------------------------

            #region Ae3G5 START ===========================================================================
            // The target is the folder, the cleaned name and the fixed suffix g[853]. Path.Combine
            // adds a separator only when the folder does not already end in one, so a folder taken
            // from AeJJB5g with its trailing separator joins without a doubled separator.
            string targetPath = System.IO.Path.Combine(folder, fileName + raldaDex.g[853]);
            // Paths longer than 218 characters end the run with g[854] before anything is written.
            // The name is cut only in the dated case, so an undated long name is stopped here
            // instead.
            if (targetPath.Length > 218)
            {
                return raldaDex.g[854];
            }
            #endregion //-----------------------------------------------------------------------------------

            #region AeYgg START ===========================================================================
            // Flags g[855] and g[856] are read once here and passed unchanged to
            // Ae0j7bb4y.Ae6xzwY.
            bool optionA = AeQq8v2x(raldaDex.g[855]);
            bool optionB = AeQq8v2x(raldaDex.g[856]);
            #endregion //-----------------------------------------------------------------------------------

            // Because of the 50 ms await, the rest of the method runs after a pause as a
            // continuation, even when every earlier step finished synchronously.
            await System.Threading.Tasks.Task.Delay(50);
            #region AeZwkyv START =========================================================================            
            try
            {
                // When raldaDex.Aek4jzK reports true for the target path, raldaDex.Ae8k9jzX is
                // called on it first. Both calls are inside the try, so a failure there is
                // reported the same way as a failure in the writer.
                if (raldaDex.Aek4jzK(targetPath))
                {
                    raldaDex.Ae8k9jzX(targetPath);
                }
                // The cancellation source is passed on to the writer. Its result is not inspected,
                // so only an exception marks this step as failed.
                await Ae0j7bb4y.Ae6xzwY(targetPath, optionA, optionB, cts);
            }
            catch (System.Exception e)
            {
                // Any exception becomes an '!Error '-prefixed message made of g[857] and the
                // exception text, and the mail stage is skipped.
                return "!Error " + raldaDex.g[857] + e?.Message;
            }
            #endregion //-----------------------------------------------------------------------------------

            #region AegZ2 START ===========================================================================
            // Mail settings: g[574] selects the mode, g[858] names a template, and g[859] holds
            // the comma-separated recipients read through AeQ8wQW.
            string mailMode = AeXW2bZ(raldaDex.g[574]);
            string templateName = AeXW2bZ(raldaDex.g[858]);
            string recipientList = AeQ8wQW(raldaDex.g[859]);

            // An unset mode is derived from the recipients. No recipient text gives g[860], which
            // sends nothing, and any recipient text gives g[861], the direct-send path.
            if (string.IsNullOrEmpty(mailMode))
            {
                if (string.IsNullOrEmpty(recipientList))
                    mailMode = raldaDex.g[860];
                else
                    mailMode = raldaDex.g[861];
            }

            // A template name takes priority over the mode. When a template is set, this branch
            // does not consult the mode value at all.
            if (!string.IsNullOrEmpty(templateName))
            {
                string[] arr = recipientList.Split(',');
                string substitutedName = null;

                if (AeQq8v2x(raldaDex.g[862])) //has substitutions
                {
                    // substitutedName starts as the template name. It is replaced by
                    // raldaDex.Ae8x5vJx of the text that Ae0qK4zz.Aeqxky finds under the template
                    // name plus g[22]. When that lookup is empty, the plain template name is kept,
                    // and with the flag off the value stays null.
                    substitutedName = templateName;
                    string S = Ae0qK4zz.Aeqxky(templateName + raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(S))
                        substitutedName = raldaDex.Ae8x5vJx(S);
                }
                List<string> recipients = [];
                // Entries are trimmed and kept only when they are non-blank and contain '@'. Three
                // entries, one blank and one without '@', give a single recipient. Order and
                // duplicates are kept as written.
                foreach (string s in arr)
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        recipients.Add(s.Trim());

                string subject = AeXW2bZ(raldaDex.g[863]);
                // Body lines from g[864] are joined with Environment.NewLine after each line. A
                // non-empty body therefore always ends with a line break, and an empty list gives
                // an empty body.
                List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                string body = string.Empty;
                foreach (string x in bodyLines)
                    body += x + System.Environment.NewLine;

                // The template and lookup branches read option g[865] as a bool. The direct branch
                // reads the same key as text.
                bool sendOption = AeQq8v2x(raldaDex.g[865]);

                //send
                if (AeKxGB)
                {
                    // testmode do nothing just write a message to the console
                    System.Text.StringBuilder csv = new();
                    // Test mode logs prefix g[867], then header g[866], then the recipients
                    // through AevQbV.AeJ7b5g8b. err stays null, so the run counts as successful
                    // even though nothing is sent.
                    csv.Append(raldaDex.g[866]);
                    foreach (string e in recipients)
                    {
                        // Each recipient goes on its own line after the header, with no line break
                        // at the end.
                        csv.Append(System.Environment.NewLine);
                        csv.Append(e);
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                }
                else
                {
                    // If cancellation was requested before the template is loaded, g[48] is
                    // returned at once.
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                    // g[868] is logged before the template loads, so the log shows the attempt
                    // even when loading later fails.
                    AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                    if (string.IsNullOrEmpty(templateName))
                    {
                        // this is not expected in this load sequence
                        err = raldaDex.g[869];
                    }
                    else
                    {
                        // Ae0qK4zz.AeY5zY loads the template content by name. A cancellation
                        // during the load takes precedence over an empty result and gives g[48].
                        // An empty result gives g[870] plus the template name.
                        string S = await Ae0qK4zz.AeY5zY(templateName, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                        else if (string.IsNullOrEmpty(S))
                        {
                            err = raldaDex.g[870] + templateName;
                        }
                        else
                        {
                            // AeqqB receives the loaded content, template name, filtered
                            // recipients, substituted name, subject, body, target path and bool
                            // option. Only a result that starts with '!' is kept as an error, and
                            // any other return counts as success.
                            string result = await AeqqB(S, templateName, recipients, substitutedName, subject, body, targetPath, sendOption, cts);
                            if (result != null && result.StartsWith(char.ToString('!'))) err = result;
                        }
                    }
                }
            }
            else
            {
                // Without a template, mode g[861] sends directly with the settings below. Any
                // other mode except g[860] is looked up through AeQgqw, and g[860] does nothing.
                if (mailMode == raldaDex.g[861])
                {
                    string[] arr3 = recipientList.Split(',');
                    bool useSubstitutions = AeQq8v2x(raldaDex.g[862]);
                    // Uses the same filtering as the template branch. With no recipient left, the
                    // direct send is skipped without a message and err stays null.
                    List<string> fromTO = [];
                    foreach (string s in arr3)
                        if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                            fromTO.Add(s.Trim());

                    string subject = AeXW2bZ(raldaDex.g[863]);
                    List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                    string body = string.Empty;
                    foreach (string x in bodyLines)
                        body += x + System.Environment.NewLine;

                    // Read as text here, and compared below to the exact lower-case string 'true'.
                    string sendOption = AeXW2bZ(raldaDex.g[865]);

                    //send
                    if (fromTO.Count > 0)
                    {
                        #region Ae5jbNAA ==============================================================================
                        // Send settings are read from AevQbV. mailEnabled must be exactly 'true'
                        // and account must be non-empty before anything is sent.
                        string mailEnabled = AevQbV.AeXwVY(raldaDex.g[871]);
                        string account = AevQbV.AeXwVY(raldaDex.g[872]);
                        string settingA = AevQbV.AeXwVY(raldaDex.g[873]);
                        string settingB = AevQbV.AeXwVY(raldaDex.g[874]);
                        string settingC = AevQbV.AeXwVY(raldaDex.g[875]);
                        string settingD = AevQbV.AeXwVY(raldaDex.g[876]);
                        string settingE = AevQbV.AeXwVY(raldaDex.g[877]);
                        string flagSetting = AevQbV.AeXwVY(raldaDex.g[878]);
                        // The per-run option can only turn flagSetting on. When the option is not
                        // 'true', the stored value is used unchanged.
                        if (sendOption == "true")
                            flagSetting = "true";

                        string useAlternateServer = AevQbV.AeXwVY(raldaDex.g[879]);
                        string alternateServer1 = AevQbV.AeXwVY(raldaDex.g[880]);
                        string alternateServer2 = AevQbV.AeXwVY(raldaDex.g[881]);
                        string server = AevQbV.AeXwVY(raldaDex.g[882]);
                        // With the alternate switch unset, or set to anything other than 'true',
                        // the stored server is used, defaulting to g[883] when empty. With 'true',
                        // alternateServer1 is preferred, then alternateServer2. If both are empty,
                        // the stored server is kept without the g[883] default.
                        if (string.IsNullOrEmpty(useAlternateServer))
                        {
                            if (string.IsNullOrEmpty(server))
                            {
                                server = raldaDex.g[883];
                            }
                        }
                        else if (useAlternateServer == "true")
                        {
                            if (!string.IsNullOrEmpty(alternateServer1))
                            {
                                server = alternateServer1;
                            }
                            else if (!string.IsNullOrEmpty(alternateServer2))
                            {
                                server = alternateServer2;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(server)) server = raldaDex.g[883];
                        }
                        // The port is the value chosen above and defaults to 587 when it does not parse as an
                        // integer.
                        int port = 587;
                        if (int.TryParse(server, out int parsedPort)) port = parsedPort;
                        string mailOption = AevQbV.AeXwVY(raldaDex.g[884]);
                        _ = AevQbV.AeXwVY(raldaDex.g[885]);
                        #endregion --------------------------------------------------------------------------------
                        // When sending is not enabled, g[887] is logged and err stays null. When
                        // sending goes ahead, Ae5bG6g's return value becomes err as is, without
                        // the '!' check applied to the other two senders.
                        if (mailEnabled == "true")
                        {
                            if (string.IsNullOrEmpty(account))
                            {
                                // A missing account ends the run with an '!Error ' message built
                                // from g[886].
                                return "!Error " + raldaDex.g[886];
                            }
                            // do not send if in test mode
                            if (AeKxGB)
                            {
                                // In this branch, test mode does not log. It returns header g[866]
                                // and the recipient list as an '!Error '-prefixed result, so no
                                // other step runs afterwards.
                                System.Text.StringBuilder csv = new();
                                csv.Append(raldaDex.g[866]);
                                foreach (string e in fromTO)
                                {
                                    csv.Append(System.Environment.NewLine);
                                    csv.Append(e);
                                }
                                return "!Error " + csv.ToString();
                            }
                            else
                            {
                                // ready to build and send
                                using (System.Net.Mail.MailMessage mailMessage = new())
                                {
                                    // this is the send email
                                    err = await Ae5bG6g(settingB, account, subject, body,
                                        flagSetting,
                                        settingA,
                                        fromTO,
                                        useSubstitutions,
                                        targetPath,
                                        mailOption,
                                        port,
                                        settingC,
                                        settingD,
                                        settingE,
                                        cts);
                                }
                            }
                        }
                        else { AevQbV.AeJ7b5g8b(raldaDex.g[887]); }
                    }
                }
                else if (mailMode != raldaDex.g[860])
                {
                    string[] arr2 = recipientList.Split(',');
                    string s4 = null;
                    // In the lookup branch the mode itself is the name. When substitutions are on,
                    // s4 becomes raldaDex.Ae8x5vJx of AeQgqw.Aeqxky of the mode plus g[22]. If
                    // that lookup is empty, s4 stays the mode.
                    if (AeQq8v2x(raldaDex.g[862]))
                    {
                        s4 = mailMode;
                        string S = AeQgqw.Aeqxky(mailMode + raldaDex.g[22]);
                        if (!string.IsNullOrEmpty(S))
                            s4 = raldaDex.Ae8x5vJx(S);
                    }
                    List<string> recipients = [];
                    foreach (string s in arr2)
                        if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                            recipients.Add(s.Trim());

                    string subject = AeXW2bZ(raldaDex.g[863]);
                    List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                    string body = string.Empty;
                    foreach (string x in bodyLines)
                        body += x + System.Environment.NewLine;

                    bool sendOption = AeQq8v2x(raldaDex.g[865]);

                    //send
                    if (AeKxGB)
                    {
                        // testmode do nothing just write a message to the console
                        System.Text.StringBuilder csv = new();
                        // This is the same test-mode log as in the template branch: nothing is
                        // sent and err stays null.
                        csv.Append(raldaDex.g[866]);
                        foreach (string e in recipients)
                        {
                            csv.Append(System.Environment.NewLine);
                            csv.Append(e);
                        }
                        AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                    }
                    else
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }

                        AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                        if (string.IsNullOrEmpty(mailMode))
                        {
                            // this is not expected in this load sequence
                            err = raldaDex.g[888];
                        }
                        else
                        {
                            // AeQgqw.AeY5zY loads content by the mode name. An empty result
                            // reports g[889], raldaDex.AeKbGq and the mode, in that order.
                            string S = await AeQgqw.AeY5zY(mailMode, false, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                            else if (string.IsNullOrEmpty(S))
                            {
                                err = raldaDex.g[889] + raldaDex.AeKbGq + mailMode;
                            }
                            else
                            {
                                // AeyzZ takes the same argument order as AeqqB, with the mode name
                                // in place of the template name. Only a '!'-prefixed result is
                                // kept.
                                string result = await AeyzZ(S, mailMode, recipients, s4, subject, body, targetPath, sendOption, cts);
                                if (result != null && result.StartsWith(char.ToString('!'))) err = result;

                            }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(err))
            {
                _ = raldaDex.g[109];
            }
            #endregion //-----------------------------------------------------------------------------------
            // A null or empty value means no error. Otherwise this is the single message set by
            // the mail stage, which is not always '!'-prefixed, for example g[48], or g[870] plus
            // a name.
            return err;
        }

        /// <summary>
        /// Runs the same pipeline as Aeqyw5g, with three differences. The target keeps the source
        /// file's own extension instead of g[853]. A typed extension is found without regard to the
        /// case of the name. The file is produced by Ae0j7bb4y.Ae1jzK5w, and a non-empty return
        /// from it ends the run.
        /// </summary>
        private async System.Threading.Tasks.Task<string> Ae5qV5gZ(string p, System.Threading.CancellationTokenSource cts)
        {
            #region Ae4jzy START =========================================================================
            string sourcePath = AeJJB5g;
            if (Ae0j7bb4y.AevQyW == AekZWy.Ae7xY4qX.GoogleSheets)
            {
                // Same GoogleSheets substitution as in Aeqyw5g. Here the name built with g[842]
                // also supplies the extension kept on the target file.
                sourcePath = System.IO.Path.Combine(raldaDex.Ae3qx1vB, Ae0j7bb4y.Ae8v5qyY + raldaDex.g[842]);
            }
            if (string.IsNullOrEmpty(sourcePath) || !sourcePath.Contains('.') || sourcePath.EndsWith(char.ToString('.'))) return raldaDex.g[843];
            #endregion //-----------------------------------------------------------------------------------
            #region AeGXv START ===========================================================================
            // Folder resolution repeats Aeqyw5g. Marker g[845] takes the folder of AeJJB5g, g[846]
            // reads it from AevQbV, and empty falls back to raldaDex.Ae3qx1vB.
            string folder = AeXW2bZ(raldaDex.g[844]);
            if (folder == raldaDex.g[845])
            {
                if (AeJJB5g.Contains('/'))
                {
                    folder = AeJJB5g.Substring(0, AeJJB5g.LastIndexOf('/') + 1);
                }
                else if (AeJJB5g.Contains('\\'))
                {
                    folder = AeJJB5g.Substring(0, AeJJB5g.LastIndexOf('\\') + 1);
                }
            }
            else if (folder == raldaDex.g[846])
            {
                folder = AevQbV.AeXwVY(raldaDex.g[847]);
            }

            if (string.IsNullOrEmpty(folder)) folder = raldaDex.Ae3qx1vB;

            if (folder.StartsWith(raldaDex.g[848])) return raldaDex.g[849] + folder;
            if (!System.IO.Directory.Exists(folder)) return raldaDex.g[850] + folder;
            #endregion //-----------------------------------------------------------------------------------
            #region AeSyWQ START ==========================================================================
            // The length budget is the same as above: a 33-character folder leaves 180 characters
            // for the name and its date suffix.
            int maxNameLength = 213 - folder.Length;
            string dateSuffix, fileName, sourceName, extension, dateFormat;
            dateSuffix = "-" + System.DateTime.Today.ToString("yyyy-MM-dd");
            fileName = AeXW2bZ(raldaDex.g[805]);
            sourceName = System.IO.Path.GetFileName(sourcePath);
            if (!sourceName.Contains('.')) return raldaDex.g[843];
            // The extension is the text from the last dot of the file name, dot included, so
            // 'data.report.csv' gives '.csv'. It is reused unchanged as the target's extension.
            extension = sourceName.Substring(sourceName.LastIndexOf('.'));

            if (fileName == raldaDex.g[845])
            {
                fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + dateSuffix;
            }
            else
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = sourceName.Substring(0, sourceName.LastIndexOf('.')) + dateSuffix;
                }
                // The search lower-cases the name but not the extension, so 'Sales.CSV' with
                // extension '.csv' becomes 'Sales'. An index of 0 is ignored, so a name that
                // starts with the extension, such as '.csv', stays whole instead of becoming
                // empty.
                int extensionIndex = fileName.ToLower().IndexOf(extension);
                if (extensionIndex > 0) fileName = fileName.Substring(0, extensionIndex);
                if (AeQq8v2x(raldaDex.g[851]))
                {
                    dateFormat = AeXW2bZ(raldaDex.g[852]);
                    if (string.IsNullOrEmpty(dateFormat)) dateFormat = "yyyy-MM-dd";
                    dateSuffix = "-" + System.DateTime.Today.ToString(dateFormat);
                    if (fileName.Length > maxNameLength - dateSuffix.Length)
                    {
                        fileName = fileName.Substring(0, maxNameLength - dateSuffix.Length);
                    }
                    fileName += dateSuffix;
                }
            }
            fileName = fileName.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ')
                .Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            #endregion //-----------------------------------------------------------------------------------
            #region Ae3G5 START ===========================================================================
            // Because the source extension is appended, the 218-character check below includes it.
            // A 210-character folder and name plus '.xlsx' is 215 characters and passes.
            string targetPath = System.IO.Path.Combine(folder, fileName + extension);
            if (targetPath.Length > 218) return raldaDex.g[854];
            #endregion //-----------------------------------------------------------------------------------
            await System.Threading.Tasks.Task.Delay(50);
            #region AeZwkyv START =========================================================================
            // err has no initial value. It is always assigned by the writer call before it is
            // read, because the catch returns.
            string err;
            try
            {
                // Called before Ae1jzK5w and inside the try, the same as in the other file
                // routine.
                if (raldaDex.Aek4jzK(targetPath))
                {
                    raldaDex.Ae8k9jzX(targetPath);
                }
                // A non-empty return from Ae1jzK5w is passed straight back as the result, and no
                // mail is attempted. A null or empty return leaves err empty for the mail stage.
                err = await Ae0j7bb4y.Ae1jzK5w(targetPath, cts);
                if (!string.IsNullOrEmpty(err)) return err;
            }
            catch (System.Exception e)
            {
                return "!Error " + raldaDex.g[857] + e?.Message;
            }
            #endregion //-----------------------------------------------------------------------------------
            #region AegZ2 START ===========================================================================
            string mailMode = AeXW2bZ(raldaDex.g[574]);
            string templateName = AeXW2bZ(raldaDex.g[858]);
            string recipientList = AeQ8wQW(raldaDex.g[859]);

            // The mode default is the same as in Aeqyw5g: no recipients gives g[860], and
            // otherwise g[861].
            if (string.IsNullOrEmpty(mailMode))
            {
                if (string.IsNullOrEmpty(recipientList))
                    mailMode = raldaDex.g[860];
                else
                    mailMode = raldaDex.g[861];
            }

            if (!string.IsNullOrEmpty(templateName))
            {
                string[] arr = recipientList.Split(',');
                string substitutedName = null;

                if (AeQq8v2x(raldaDex.g[862])) //has substitutions
                {
                    substitutedName = templateName;
                    string S = Ae0qK4zz.Aeqxky(templateName + raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(S))
                        substitutedName = raldaDex.Ae8x5vJx(S);
                }
                List<string> recipients = [];
                foreach (string s in arr)
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        recipients.Add(s.Trim());

                string subject = AeXW2bZ(raldaDex.g[863]);
                List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                string body = string.Empty;
                foreach (string x in bodyLines)
                    body += x + System.Environment.NewLine;

                bool sendOption = AeQq8v2x(raldaDex.g[865]);

                //send
                if (AeKxGB)
                {
                    // testmode do nothing just write a message to the console
                    System.Text.StringBuilder csv = new();
                    csv.Append(raldaDex.g[866]);
                    foreach (string e in recipients)
                    {
                        csv.Append(System.Environment.NewLine);
                        csv.Append(e);
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                    if (string.IsNullOrEmpty(templateName))
                    {
                        // this is not expected in this load sequence
                        err = raldaDex.g[869];
                    }
                    else
                    {
                        string S = await Ae0qK4zz.AeY5zY(templateName, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                        else if (string.IsNullOrEmpty(S))
                        {
                            err = raldaDex.g[870] + templateName;
                        }
                        else
                        {
                            // The target path passed here carries the source extension rather than
                            // g[853].
                            string result = await AeqqB(S, templateName, recipients, substitutedName, subject, body, targetPath, sendOption, cts);
                            if (result != null && result.StartsWith(char.ToString('!'))) err = result;
                        }
                    }
                }
            }
            else
            {
                if (mailMode == raldaDex.g[861])
                {
                    string[] arr3 = recipientList.Split(',');
                    bool useSubstitutions = AeQq8v2x(raldaDex.g[862]);
                    List<string> fromTO = [];
                    foreach (string s in arr3)
                        if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                            fromTO.Add(s.Trim());

                    string subject = AeXW2bZ(raldaDex.g[863]);
                    List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                    string body = string.Empty;
                    foreach (string x in bodyLines)
                        body += x + System.Environment.NewLine;

                    string sendOption = AeXW2bZ(raldaDex.g[865]);

                    //send
                    if (fromTO.Count > 0)
                    {
                        #region Ae5jbNAA ==============================================================================
                        string mailEnabled = AevQbV.AeXwVY(raldaDex.g[871]);
                        string account = AevQbV.AeXwVY(raldaDex.g[872]);
                        string settingA = AevQbV.AeXwVY(raldaDex.g[873]);
                        string settingB = AevQbV.AeXwVY(raldaDex.g[874]);
                        string settingC = AevQbV.AeXwVY(raldaDex.g[875]);
                        string settingD = AevQbV.AeXwVY(raldaDex.g[876]);
                        string settingE = AevQbV.AeXwVY(raldaDex.g[877]);
                        string flagSetting = AevQbV.AeXwVY(raldaDex.g[878]);
                        if (sendOption == "true")
                            flagSetting = "true";
                        string useAlternateServer = AevQbV.AeXwVY(raldaDex.g[879]);
                        string alternateServer1 = AevQbV.AeXwVY(raldaDex.g[880]);
                        string alternateServer2 = AevQbV.AeXwVY(raldaDex.g[881]);
                        string server = AevQbV.AeXwVY(raldaDex.g[882]);
                        if (string.IsNullOrEmpty(useAlternateServer))
                        {
                            if (string.IsNullOrEmpty(server))
                            {
                                server = raldaDex.g[883];
                            }
                        }
                        else if (useAlternateServer == "true")
                        {
                            if (!string.IsNullOrEmpty(alternateServer1))
                            {
                                server = alternateServer1;
                            }
                            else if (!string.IsNullOrEmpty(alternateServer2))
                            {
                                server = alternateServer2;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(server)) server = raldaDex.g[883];
                        }
                        int port = 587;
                        if (int.TryParse(server, out int parsedPort)) port = parsedPort;
                        string mailOption = AevQbV.AeXwVY(raldaDex.g[884]);
                        _ = AevQbV.AeXwVY(raldaDex.g[885]);
                        #endregion --------------------------------------------------------------------------------
                        if (mailEnabled == "true")
                        {
                            if (string.IsNullOrEmpty(account))
                            {
                                return "!Error " + raldaDex.g[886];
                            }
                            // do not send if in test mode
                            if (AeKxGB)
                            {
                                System.Text.StringBuilder csv = new();
                                csv.Append(raldaDex.g[866]);
                                foreach (string e in fromTO)
                                {
                                    csv.Append(System.Environment.NewLine);
                                    csv.Append(e);
                                }
                                // Test mode returns the recipient list as the result here too,
                                // rather than logging it.
                                return "!Error " + csv.ToString();
                            }
                            else
                            {
                                // ready to build and send
                                using (System.Net.Mail.MailMessage mailMessage = new())
                                {
                                    // this is the send email
                                    err = await Ae5bG6g(settingB, account, subject, body,
                                        flagSetting,
                                        settingA,
                                        fromTO,
                                        useSubstitutions,
                                        targetPath,
                                        mailOption,
                                        port,
                                        settingC,
                                        settingD,
                                        settingE,
                                        cts);
                                }
                            }
                        }
                        else { AevQbV.AeJ7b5g8b(raldaDex.g[887]); }
                    }
                }
                else if (mailMode != raldaDex.g[860])
                {
                    string[] arr2 = recipientList.Split(',');
                    string s4 = null;
                    if (AeQq8v2x(raldaDex.g[862]))
                    {
                        s4 = mailMode;
                        string S = AeQgqw.Aeqxky(mailMode + raldaDex.g[22]);
                        if (!string.IsNullOrEmpty(S))
                            s4 = raldaDex.Ae8x5vJx(S);
                    }
                    List<string> recipients = [];
                    foreach (string s in arr2)
                        if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                            recipients.Add(s.Trim());

                    string subject = AeXW2bZ(raldaDex.g[863]);
                    List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                    string body = string.Empty;
                    foreach (string x in bodyLines)
                        body += x + System.Environment.NewLine;

                    bool sendOption = AeQq8v2x(raldaDex.g[865]);

                    //send
                    if (AeKxGB)
                    {
                        // testmode do nothing just write a message to the console
                        System.Text.StringBuilder csv = new();
                        csv.Append(raldaDex.g[866]);
                        foreach (string e in recipients)
                        {
                            csv.Append(System.Environment.NewLine);
                            csv.Append(e);
                        }
                        AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                    }
                    else
                    {
                        if (cts.IsCancellationRequested)
                        {
                            return raldaDex.g[48];
                        }
                        AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                        if (string.IsNullOrEmpty(mailMode))
                        {
                            // this is not expected in this load sequence
                            err = raldaDex.g[888];
                        }
                        else
                        {
                            string S = await AeQgqw.AeY5zY(mailMode, false, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                            else if (string.IsNullOrEmpty(S))
                            {
                                err = raldaDex.g[889] + raldaDex.AeKbGq + mailMode;
                            }
                            else
                            {
                                string result = await AeyzZ(S, mailMode, recipients, s4, subject, body, targetPath, sendOption, cts);
                                if (result != null && result.StartsWith(char.ToString('!'))) err = result;
                            }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(err))
            {
                _ = raldaDex.g[109];
            }
            #endregion //-----------------------------------------------------------------------------------
            // Empty on success. Otherwise it holds the writer's message, or the message from the
            // mail stage.
            return err;
        }


        /**.*****************************************************.*
         *                         EXCEL SHEET                    *
        *.******************************************************.*/
        private async System.Threading.Tasks.Task<string> Ae2jVxv(string p, System.Threading.CancellationTokenSource cts)
        {
            // Mail only: there are no source or folder checks, no file, no path-length limit and
            // no delay, and the senders receive null for the file path.
            string err = null;
            #region AeJqeY START ==========================================================================
            // Unlike the file routines, the mode is not derived from the recipient list, and there
            // is no direct-send branch. Without a template, every run goes through the AeQgqw
            // lookup, even when the mode is empty.
            string mailMode = AeXW2bZ(raldaDex.g[574]);
            string templateName = AeXW2bZ(raldaDex.g[858]);
            string recipientList = AeQ8wQW(raldaDex.g[859]);
            #endregion //-----------------------------------------------------------------------------------
            #region AeyyWggg START ========================================================================
            if (!string.IsNullOrEmpty(templateName)) //the email has type of sending
            {
                string[] arr = recipientList.Split(',');
                string substitutedName = null;

                if (AeQq8v2x(raldaDex.g[862])) //has substitutions
                {
                    substitutedName = templateName;
                    string S = Ae0qK4zz.Aeqxky(templateName + raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(S))
                        substitutedName = raldaDex.Ae8x5vJx(S);
                }
                List<string> recipients = [];
                foreach (string s in arr)
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        recipients.Add(s.Trim());

                string subject = AeXW2bZ(raldaDex.g[863]);
                List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                string body = string.Empty;
                foreach (string x in bodyLines)
                    body += x + System.Environment.NewLine;

                // g[865] is read as a bool, the same as in the template branches of the file
                // routines.
                bool sendOption = AeQq8v2x(raldaDex.g[865]);

                //send
                if (AeKxGB)
                {
                    // testmode do nothing just write a message to the console
                    System.Text.StringBuilder csv = new();
                    csv.Append(raldaDex.g[866]);
                    foreach (string e in recipients)
                    {
                        csv.Append(System.Environment.NewLine);
                        csv.Append(e);
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                    if (string.IsNullOrEmpty(templateName))
                    {
                        // this is not expected in this load sequence
                        err = raldaDex.g[869];
                    }
                    else
                    {
                        string S = await Ae0qK4zz.AeY5zY(templateName, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                        else if (string.IsNullOrEmpty(S))
                        {
                            err = raldaDex.g[870] + templateName;
                        }
                        else
                        {
                            // Passing null as the path is the only difference from the template
                            // branch of the file routines.
                            string result = await AeqqB(S, templateName, recipients, substitutedName, subject, body, null,
                                sendOption, cts);
                            if (result != null && result.StartsWith(char.ToString('!'))) err = result;
                        }
                    }
                }
            }
            else
            {
                string[] arr2 = recipientList.Split(',');
                string s4 = null;
                if (AeQq8v2x(raldaDex.g[862]))
                {
                    // The substitution key is built from the mode even when the mode is null. C#
                    // string concatenation treats null as empty, so the key is then g[22] alone.
                    s4 = mailMode;
                    string S = AeQgqw.Aeqxky(mailMode + raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(S))
                        s4 = raldaDex.Ae8x5vJx(S);
                }
                List<string> recipients = [];
                foreach (string s in arr2)
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        recipients.Add(s.Trim());

                string subject = AeXW2bZ(raldaDex.g[863]);
                List<string> bodyLines = Ae3qBQX(raldaDex.g[864]);
                string body = string.Empty;
                foreach (string x in bodyLines)
                    body += x + System.Environment.NewLine;

                bool sendOption = AeQq8v2x(raldaDex.g[865]);

                //send
                if (AeKxGB)
                {
                    // testmode do nothing just write a message to the console
                    System.Text.StringBuilder csv = new();
                    // Test mode logs the recipients and leaves err null, the same as in the file
                    // routines.
                    csv.Append(raldaDex.g[866]);
                    foreach (string e in recipients)
                    {
                        csv.Append(System.Environment.NewLine);
                        csv.Append(e);
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[867] + csv.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return raldaDex.g[48];
                    }
                    AevQbV.AeJ7b5g8b(raldaDex.g[868]);
                    // Unlike in the file routines, this check can be true here, because the mode
                    // is not defaulted. An empty mode outside test mode sets err to g[888].
                    if (string.IsNullOrEmpty(mailMode))
                    {
                        // this is not expected in this load sequence
                        err = raldaDex.g[888];
                    }
                    else
                    {
                        string S = await AeQgqw.AeY5zY(mailMode, false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                        else if (string.IsNullOrEmpty(S))
                        {
                            err = raldaDex.g[889] + raldaDex.AeKbGq + mailMode;
                        }
                        else
                        {
                            // The path is null again, and the result check matches the other
                            // senders.
                            string result = await AeyzZ(S, mailMode, recipients, s4, subject, body, null, sendOption, cts);
                            if (result != null && result.StartsWith(char.ToString('!'))) err = result;
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(err))
            {
                _ = raldaDex.g[109];
            }
            #endregion //-----------------------------------------------------------------------------------
            // Null or empty when every step succeeded, and otherwise the single mail-stage
            // message.
            return err;
        }

    }
    #endregion

}
#region END ================================================================================================================
#endregion
