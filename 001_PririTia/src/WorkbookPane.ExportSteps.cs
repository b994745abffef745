/*
 * Builds an output file from the current workbook, writes it to a chosen folder, and can then mail
 * it to recipients read from settings. Both methods take the same path: they resolve a source name
 * and a folder, compose and clean a file name, and run the export on Ae7jb3gq. They then pick one
 * of three send routes: a GoogleAccountStore account through AeQ2qw, a host-and-port route through
 * Ae0yz8b, or a MailAccountStore account through AeYZy. Step settings come from GetSetting,
 * GetSettingList and IsSettingTrue, and program-wide options from Ae5vj1jK.ReadOption. The
 * returned string is null or empty when neither the export nor a send route produced a message,
 * and otherwise carries that message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Text.Json;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Exports to a file named with the aeCore.g[858] suffix, passing two option flags to
        /// Ae7jb3gq.Ae7x6q5qY, then runs the send step. Path, name and export problems all return
        /// early with a message, so sending is only tried after the export returned no message.
        /// </summary>
        private async Task<string> ExportPdfStepAsync(string p, CancellationTokenSource cts)
        {
            // Google Sheets workbooks have no local path to take a name from, so one is built
            // under aeCore.Ae8qxy8j from WorkbookFileName plus aeCore.g[847]. In this method root
            // only feeds the file name and extension.
            string root = WorkbookPath;
            if (Ae7jb3gq.Source == WorkbookModel.SourceKind.GoogleSheets)
                root = Path.Combine(aeCore.Ae8qxy8j, Ae7jb3gq.WorkbookFileName + aeCore.g[847]);
            // The source name must contain a dot that is not its last character, because the base
            // name and extension are split at the last dot below. "book" and "book." both return
            // aeCore.g[848].
            if (string.IsNullOrEmpty(root) || (!root.Contains('.')) || root.EndsWith('.'))
                return aeCore.g[848];
            // The folder setting either names a folder or holds a marker value: aeCore.g[850]
            // selects the workbook's own folder and aeCore.g[851] selects a folder read from the
            // program options.
            string dir = GetSetting(aeCore.g[849]);
            if (dir == aeCore.g[850])
            {
                // Keeps everything up to and including the last separator, and the forward slash
                // is checked first. "C:\data\book.xlsx" gives "C:\data\".
                if (WorkbookPath.Contains('/'))
                    dir = WorkbookPath.Substring(0, WorkbookPath.LastIndexOf('/') + 1);
                else if (WorkbookPath.Contains('\\'))
                    dir = WorkbookPath.Substring(0, WorkbookPath.LastIndexOf('\\') + 1);
            }
            else if (dir == aeCore.g[851])
                dir = Ae5vj1jK.ReadOption(aeCore.g[852]);
            // A folder that is still empty falls back to aeCore.Ae8qxy8j, the same folder used for
            // Google Sheets names.
            if (string.IsNullOrEmpty(dir)) dir = aeCore.Ae8qxy8j;
            // Folders starting with aeCore.g[853] are refused. A folder that does not exist is not
            // created. Both cases return a message with the folder appended.
            if (dir.StartsWith(aeCore.g[853])) return aeCore.g[854] + dir;
            if (!Directory.Exists(dir)) return aeCore.g[855] + dir;
            // This is the room left for the file name so that folder plus name stays within 213
            // characters. With a 40-character folder, max is 173.
            int max = 213 - dir.Length;
            // The default suffix is a dash plus today's date, which is 11 characters in the
            // "yyyy-MM-dd" format.
            string nup = '-' + DateTime.Today.ToString("yyyy-MM-dd");
            string name = GetSetting(aeCore.g[810]);
            // The base name is niw without its last extension, so "Budget.2.xlsx" gives
            // "Budget.2".
            string niw = Path.GetFileName(root);
            if (!niw.Contains('.'))
                return aeCore.g[848];
            // ext keeps its leading dot, e.g. ".xlsx".
            string ext = Path.GetExtension(root);
            // The marker value for the name setting means the source base name plus today's date,
            // and this path does no length trimming.
            if (name == aeCore.g[850])
                name = niw.Substring(0, niw.LastIndexOf('.')) + nup;
            else
            {
                // An empty name setting also takes the source base name plus date. If the
                // aeCore.g[856] option is on, a second date suffix is added to that below.
                if (string.IsNullOrEmpty(name))
                    name = niw.Substring(0, niw.LastIndexOf('.')) + nup;
                // Removes an extension typed into the name by cutting at the first place ext
                // occurs, so "Report.xlsx" becomes "Report".
                if (name.EndsWith(ext))
                    name = name.Substring(0, name.IndexOf(ext));
                // Adds an optional date suffix in the format from aeCore.g[857], defaulting to
                // "yyyy-MM-dd". The name is shortened first so that name plus suffix fits max:
                // with max 173 and an 11-character suffix, a 170-character name is cut to 162 and
                // ends at 173.
                if (IsSettingTrue(aeCore.g[856]))
                {
                    string nhv = GetSetting(aeCore.g[857]);
                    if (string.IsNullOrEmpty(nhv)) nhv = "yyyy-MM-dd";
                    nup = '-' + DateTime.Today.ToString(nhv);
                    if (name.Length > max - nup.Length)
                        name = name.Substring(0, max - nup.Length);
                    name += nup;
                }
            }
            // Each listed character becomes a space and outer spaces are trimmed, so "Q1:
            // Sales/West" becomes "Q1  Sales West".
            name = name.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            // The output takes the aeCore.g[858] suffix whatever the source extension was.
            string file = Path.Combine(dir, name + aeCore.g[858]);
            // Path.Combine may add a separator, so the full path is checked again, this time
            // against 218 characters.
            if (file.Length > 218) return aeCore.g[859];
            // Both flags are handed unchanged to Ae7x6q5qY; this method makes no other use of
            // them.
            bool firstOption = IsSettingTrue(aeCore.g[860]);
            bool secondOption = IsSettingTrue(aeCore.g[861]);
            await Task.Delay(50);
            string err;
            try
            {
                // Aek2j1kW is run on the target path before exporting whenever Aek9jKg returns
                // true for it.
                if (aeCore.Aek9jKg(file))
                {
                    aeCore.Aek2j1kW(file);
                }
                // A null or empty message from the export is treated as success.
                err = await Ae7jb3gq.Ae7x6q5qY(file, firstOption, secondOption, cts);
                // When aeCore.Ae5k9jqZ is set, AekVGY receives the path and the export message,
                // with a target built from AeJ2j8b9v and aeCore.g[862]. If Aek9jKg is false for
                // the output after exporting, aeCore.g[863] is put before the message.
                if (aeCore.Ae5k9jqZ)
                {
                    if (aeCore.Aek9jKg(file))
                        aeCore.AekVGY(aeCore.CombinePath(aeCore.AeJ2j8b9v, aeCore.g[862]), file + Environment.NewLine + err);
                    else
                        aeCore.AekVGY(aeCore.CombinePath(aeCore.AeJ2j8b9v, aeCore.g[862]), file + Environment.NewLine + aeCore.g[863] + err);
                }
                // A non-empty export message ends the step here, so no mail is sent after a failed
                // export.
                if (!string.IsNullOrEmpty(err))
                    return err;
            }
            catch (Exception ex)
            {
                // Any exception from the export calls becomes a returned message instead of being
                // raised to the caller.
                return "!Error " + aeCore.g[864] + ex?.Message;
            }
            // From here err holds the export's empty result. It is only replaced where a send
            // route sets a message.
            string sendType = GetSetting(aeCore.g[580]);
            string get = GetSetting(aeCore.g[865]);
            // ids comes from Ae0qw5xK rather than GetSetting and is read as a comma-separated
            // recipient list.
            string ids = Ae0qw5xK(aeCore.g[866]);
            // With no send type set, a non-empty recipient list selects the aeCore.g[868] route.
            // An empty list selects aeCore.g[867], which no branch below sends on unless the
            // aeCore.g[865] account is set.
            if (string.IsNullOrEmpty(sendType))
            {
                if (string.IsNullOrEmpty(ids))
                    sendType = aeCore.g[867];
                else
                    sendType = aeCore.g[868];
            }
            // A set aeCore.g[865] value names a GoogleAccountStore account and takes priority over
            // any send type.
            if (!string.IsNullOrEmpty(get))
            {
                // ids is split without a null check, so Ae0qw5xK must return a string on this
                // path.
                string[] raw1 = ids.Split(',');
                string dis = null;
                // With the display-name option on, the sender name starts as the account key. It
                // is replaced by AeX7v1b1b of the value stored under the key plus aeCore.g[22]
                // when one exists. With the option off, dis stays null.
                if (IsSettingTrue(aeCore.g[869]))
                {
                    dis = get;
                    string dnsp = GoogleAccountStore.GetValue(get + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(dnsp))
                        dis = aeCore.AeX7v1b1b(dnsp);
                }
                List<string> csw = new List<string>();
                foreach (string v in raw1)
                {
                    if (!string.IsNullOrEmpty(v.Trim()) && v.Contains('@'))
                        csw.Add(v.Trim());
                }
                // Subject, body and attach flag come from the same settings in all three routes.
                // Each body line gets a trailing newline, so two lines give line one, newline,
                // line two, newline.
                string aro1 = GetSetting(aeCore.g[870]);
                List<string> aro2 = GetSettingList(aeCore.g[871]);
                string aro3 = string.Empty;
                foreach (string k in aro2)
                    aro3 += k + Environment.NewLine;
                bool attachFile = IsSettingTrue(aeCore.g[872]);
                // When Debugging is set, the recipients are only listed to the user and nothing is
                // sent.
                if (Debugging)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(aeCore.g[873]);
                    foreach (string n in csw)
                        sb.Append(Environment.NewLine).Append(n);
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[874] + sb.ToString());
                }
                else
                {
                    // Cancellation is checked before the status message and again after the token
                    // request, so a cancel during the request stops the send.
                    if (cts.IsCancellationRequested) return aeCore.g[48];
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[875]);
                    if (string.IsNullOrEmpty(get))
                        err = aeCore.g[876];
                    else
                    {
                        // The token is requested for the account key. An empty token ends the
                        // route with aeCore.g[877] plus the key instead of sending.
                        string def = await GoogleAccountStore.GetTokenAsync(get, false, cts);
                        if (cts.IsCancellationRequested)
                            err = aeCore.g[48];
                        else if (string.IsNullOrEmpty(def))
                            err = aeCore.g[877] + get;
                        else
                        {
                            // Only a result starting with '!' replaces err. Any other result from
                            // AeQ2qw, including null, leaves the step successful.
                            string ghi = await AeQ2qw(def, get, csw, dis, aro1, aro3, file, attachFile, cts);
                            if (ghi != null && ghi.StartsWith('!'))
                                err = ghi;
                        }
                    }
                }
            }
            else if (sendType == aeCore.g[868])
            {
                // In the host-and-port route, recipients are filtered the same way, and nothing is
                // sent or shown when none remain.
                string[] raw = ids.Split(',');
                bool useDisplayName = IsSettingTrue(aeCore.g[869]);
                List<string> addr = new List<string>();
                foreach (string s in raw)
                {
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        addr.Add(s.Trim());
                }
                string subject = GetSetting(aeCore.g[870]);
                List<string> lines2 = GetSettingList(aeCore.g[871]);
                string message = string.Empty;
                foreach (string t in lines2)
                    message += t + Environment.NewLine;
                string attach = GetSetting(aeCore.g[872]);
                if (addr.Count > 0)
                {
                    string winSend = Ae5vj1jK.ReadOption(aeCore.g[878]);
                    string host = Ae5vj1jK.ReadOption(aeCore.g[879]);
                    string user = Ae5vj1jK.ReadOption(aeCore.g[880]);
                    string pass = Ae5vj1jK.ReadOption(aeCore.g[881]);
                    string fNam = Ae5vj1jK.ReadOption(aeCore.g[882]);
                    string fEma = Ae5vj1jK.ReadOption(aeCore.g[883]);
                    string useTLS = Ae5vj1jK.ReadOption(aeCore.g[884]);
                    string ssl = Ae5vj1jK.ReadOption(aeCore.g[885]);
                    // ssl is forced to "true" only when the attach setting is exactly "true". Any
                    // other text, such as "True", leaves the read option as it is.
                    if (attach == "true")
                        ssl = "true";
                    string startTLS = Ae5vj1jK.ReadOption(aeCore.g[886]);
                    string useStartTLS = Ae5vj1jK.ReadOption(aeCore.g[887]);
                    string signSSL = Ae5vj1jK.ReadOption(aeCore.g[888]);
                    string port = Ae5vj1jK.ReadOption(aeCore.g[889]);
                    // Port choice works as follows. With no STARTTLS option, the port option is
                    // used, or aeCore.g[890] if it is empty. With STARTTLS "true", the first
                    // non-empty of the two STARTTLS port options is used, otherwise the port
                    // option as read. With any other STARTTLS value, the port option is used, or
                    // aeCore.g[890] if it is empty.
                    if (string.IsNullOrEmpty(startTLS))
                    {
                        if (string.IsNullOrEmpty(port))
                            port = aeCore.g[890];
                    }
                    else if (startTLS == "true")
                    {
                        if (!string.IsNullOrEmpty(useStartTLS))
                            port = useStartTLS;
                        else if (!string.IsNullOrEmpty(signSSL))
                            port = signSSL;
                    }
                    else if (string.IsNullOrEmpty(port))
                        port = aeCore.g[890];
                    // A port that does not parse as an integer becomes 587, including an empty
                    // one; "abc" gives 587.
                    int prt;
                    if (!int.TryParse(port, out prt)) prt = 587;
                    string user2 = Ae5vj1jK.ReadOption(aeCore.g[891]);
                    string pass2 = Ae5vj1jK.ReadOption(aeCore.g[892]);
                    // Only an option value of exactly "true" sends here. Otherwise the user is
                    // shown aeCore.g[894] and err keeps the export result.
                    if (winSend == "true")
                    {
                        // A missing host stops the step with an error before recipients are listed
                        // or any send is tried.
                        if (string.IsNullOrEmpty(host))
                            return "!Error " + aeCore.g[893];
                        // In this route Debugging returns the recipient list as an error rather than
                        // showing it.
                        if (Debugging)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            sb.Append(aeCore.g[873]);
                            foreach (string u in addr)
                                sb.Append(Environment.NewLine).Append(u);
                            return "!Error " + sb.ToString();
                        }
                        using (MailMessage outlookMessage = new MailMessage())
                        {
                            // Unlike the two account routes, the result of Ae0yz8b is assigned to
                            // err whatever it contains, so any non-empty return becomes the step's
                            // message.
                            err = await Ae0yz8b(pass, host, subject, message, ssl, user, addr, useDisplayName, file, user2, prt, fNam, fEma, useTLS, cts);

                        }
                    }
                    else
                    {
                        // Without that option nothing is sent, and the step still ends as a
                        // success.
                        Ae5vj1jK.AeJ3y3jJ(aeCore.g[894]);
                    }
                }
            }

            else if (sendType != aeCore.g[867])
            {
                // Any other non-empty send type is treated as a MailAccountStore account key. The
                // display name and recipients are built as in the Google route, but from
                // MailAccountStore.
                string[] ids11 = ids.Split(',');
                string outPath = null;
                if (IsSettingTrue(aeCore.g[869]))
                {
                    outPath = sendType;
                    string text = MailAccountStore.GetValue(sendType + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(text))
                        outPath = aeCore.AeX7v1b1b(text);
                }
                List<string> id9 = new List<string>();
                foreach (string col in ids11)
                {
                    if (!string.IsNullOrEmpty(col.Trim()) && col.Contains('@'))
                        id9.Add(col.Trim());
                }
                string sub2 = GetSetting(aeCore.g[870]);
                List<string> lines1 = GetSettingList(aeCore.g[871]);
                string bod2 = string.Empty;
                foreach (string line1 in lines1)
                    bod2 += line1 + Environment.NewLine;
                bool att2 = IsSettingTrue(aeCore.g[872]);
                if (Debugging)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(aeCore.g[873]);
                    foreach (string id10 in id9)
                        sb.Append(Environment.NewLine).Append(id10);
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[874] + sb.ToString());
                }
                else
                {
                    // A cancel requested before this point returns aeCore.g[48] at once, without
                    // showing the status message.
                    if (cts.IsCancellationRequested) return aeCore.g[48];
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[875]);
                    if (string.IsNullOrEmpty(sendType))
                        err = aeCore.g[895];
                    else
                    {
                        // The send type doubles as the account key for the token request. An empty
                        // token gives aeCore.g[896], aeCore.MessageSeparator and the key.
                        string outPth = await MailAccountStore.GetTokenAsync(sendType, false, cts);
                        if (cts.IsCancellationRequested) err = aeCore.g[48];
                        else if (string.IsNullOrEmpty(outPth))
                            err = aeCore.g[896] + aeCore.MessageSeparator + sendType;
                        else
                        {
                            // As in the Google route, only a result starting with '!' replaces
                            // err.
                            string winSend = await AeYZy(outPth, sendType, id9, outPath, sub2, bod2, file, att2, cts);
                            if (winSend != null && winSend.StartsWith('!'))
                                err = winSend;
                        }
                    }
                }
            }
            // After a debug listing, a skipped route or a send that raised nothing, this is still
            // the export's empty result.
            return err;
        }

        /// <summary>
        /// Same flow as ExportPdfStepAsync, but the file keeps the source extension and is exported through
        /// AeJ8zB5k without option flags.
        /// </summary>
        private async Task<string> SaveCopyStepAsync(string p, CancellationTokenSource cts)
        {
            // Whatever extension root ends with here is the extension the copy is saved with.
            string root = WorkbookPath;
            if (Ae7jb3gq.Source == WorkbookModel.SourceKind.GoogleSheets)
                root = Path.Combine(aeCore.Ae8qxy8j, Ae7jb3gq.WorkbookFileName + aeCore.g[847]);
            if (string.IsNullOrEmpty(root) || (!root.Contains('.')) || root.EndsWith('.'))
                return aeCore.g[848];
            // Folder resolution and its checks work the same as in ExportPdfStepAsync, with the
            // same fallback to aeCore.Ae8qxy8j.
            string dir = GetSetting(aeCore.g[849]);
            if (dir == aeCore.g[850])
            {
                if (WorkbookPath.Contains('/'))
                    dir = WorkbookPath.Substring(0, WorkbookPath.LastIndexOf('/') + 1);
                else if (WorkbookPath.Contains('\\'))
                    dir = WorkbookPath.Substring(0, WorkbookPath.LastIndexOf('\\') + 1);
            }
            else if (dir == aeCore.g[851])
                dir = Ae5vj1jK.ReadOption(aeCore.g[852]);
            if (string.IsNullOrEmpty(dir)) dir = aeCore.Ae8qxy8j;
            if (dir.StartsWith(aeCore.g[853])) return aeCore.g[854] + dir;
            if (!Directory.Exists(dir)) return aeCore.g[855] + dir;
            // The name budget is the same: folder plus name within 213 characters and the full
            // path within 218.
            int max = 213 - dir.Length;
            string nup = '-' + DateTime.Today.ToString("yyyy-MM-dd");
            string name = GetSetting(aeCore.g[810]);
            string niw = Path.GetFileName(root);
            if (!niw.Contains('.'))
                return aeCore.g[848];
            // ext is cut at the last dot by hand, keeping the dot and its original case, so
            // "Book.XLSX" gives ".XLSX".
            string ext = niw.Substring(niw.LastIndexOf('.'));
            if (name == aeCore.g[850])
                name = niw.Substring(0, niw.LastIndexOf('.')) + nup;
            else
            {
                if (string.IsNullOrEmpty(name))
                    name = niw.Substring(0, niw.LastIndexOf('.')) + nup;
                // The match runs on the lower-cased name: for "Q1.xlsx" n is 2 and the name
                // becomes "Q1". A match at index 0 leaves the name unchanged.
                int n = name.ToLower().IndexOf(ext);
                if (n > 0)
                    name = name.Substring(0, n);
                if (IsSettingTrue(aeCore.g[856]))
                {
                    string nhv = GetSetting(aeCore.g[857]);
                    if (string.IsNullOrEmpty(nhv)) nhv = "yyyy-MM-dd";
                    nup = '-' + DateTime.Today.ToString(nhv);
                    if (name.Length > max - nup.Length)
                        name = name.Substring(0, max - nup.Length);
                    name += nup;
                }
            }
            name = name.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            // For "Budget.xlsx" with an empty name setting and the date option off, this is the
            // folder plus "Budget-", today's date and ".xlsx".
            string file = Path.Combine(dir, name + ext);
            if (file.Length > 218) return aeCore.g[859];
            await Task.Delay(50);
            string err;
            try
            {
                if (aeCore.Aek9jKg(file))
                {
                    aeCore.Aek2j1kW(file);
                }
                // AeJ8zB5k takes only the path and the token. Its message is treated like the PDF
                // export message, and the AekVGY record uses aeCore.g[897] for its target.
                err = await Ae7jb3gq.AeJ8zB5k(file, cts);
                if (aeCore.Ae5k9jqZ)
                {
                    if (aeCore.Aek9jKg(file))
                        aeCore.AekVGY(aeCore.CombinePath(aeCore.AeJ2j8b9v, aeCore.g[897]), file + Environment.NewLine + err);
                    else
                        aeCore.AekVGY(aeCore.CombinePath(aeCore.AeJ2j8b9v, aeCore.g[897]), file + Environment.NewLine + aeCore.g[863] + err);
                }
                if (!string.IsNullOrEmpty(err))
                    return err;
            }
            catch (Exception ex)
            {
                return "!Error " + aeCore.g[864] + ex?.Message;
            }
            // Routes, recipient filtering and messages below behave as in ExportPdfStepAsync, and
            // the file handed to each sender is the saved copy.
            string sendType = GetSetting(aeCore.g[580]);
            string get = GetSetting(aeCore.g[865]);
            string ids = Ae0qw5xK(aeCore.g[866]);
            if (string.IsNullOrEmpty(sendType))
            {
                if (string.IsNullOrEmpty(ids))
                    sendType = aeCore.g[867];
                else
                    sendType = aeCore.g[868];
            }
            // The Google account again takes priority over the send type.
            if (!string.IsNullOrEmpty(get))
            {
                string[] raw1 = ids.Split(',');
                string dis = null;
                if (IsSettingTrue(aeCore.g[869]))
                {
                    dis = get;
                    string dnsp = GoogleAccountStore.GetValue(get + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(dnsp))
                        dis = aeCore.AeX7v1b1b(dnsp);
                }
                List<string> csw = new List<string>();
                foreach (string v in raw1)
                {
                    if (!string.IsNullOrEmpty(v.Trim()) && v.Contains('@'))
                        csw.Add(v.Trim());
                }
                string aro1 = GetSetting(aeCore.g[870]);
                List<string> aro2 = GetSettingList(aeCore.g[871]);
                string aro3 = string.Empty;
                foreach (string k in aro2)
                    aro3 += k + Environment.NewLine;
                bool attachFile = IsSettingTrue(aeCore.g[872]);
                // When Debugging is set, the recipients are only listed and nothing is sent.
                if (Debugging)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(aeCore.g[873]);
                    foreach (string n in csw)
                        sb.Append(Environment.NewLine).Append(n);
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[874] + sb.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) return aeCore.g[48];
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[875]);
                    if (string.IsNullOrEmpty(get))
                        err = aeCore.g[876];
                    else
                    {
                        // The token request and its failure messages match the PDF step, using the
                        // aeCore.g[865] account key.
                        string def = await GoogleAccountStore.GetTokenAsync(get, false, cts);
                        if (cts.IsCancellationRequested)
                            err = aeCore.g[48];
                        else if (string.IsNullOrEmpty(def))
                            err = aeCore.g[877] + get;
                        else
                        {
                            string ghi = await AeQ2qw(def, get, csw, dis, aro1, aro3, file, attachFile, cts);
                            if (ghi != null && ghi.StartsWith('!'))
                                err = ghi;
                        }
                    }
                }
            }
            else if (sendType == aeCore.g[868])
            {
                // Only entries with '@' survive, so a list holding just names sends nothing on
                // this route.
                string[] raw = ids.Split(',');
                bool useDisplayName = IsSettingTrue(aeCore.g[869]);
                List<string> addr = new List<string>();
                foreach (string s in raw)
                {
                    if (!string.IsNullOrEmpty(s.Trim()) && s.Contains('@'))
                        addr.Add(s.Trim());
                }
                string subject = GetSetting(aeCore.g[870]);
                List<string> lines2 = GetSettingList(aeCore.g[871]);
                string message = string.Empty;
                foreach (string t in lines2)
                    message += t + Environment.NewLine;
                string attach = GetSetting(aeCore.g[872]);
                // Ae0yz8b gets the host, credentials, sender fields, TLS option and parsed port in
                // the same order as in the PDF step.
                if (addr.Count > 0)
                {
                    string winSend = Ae5vj1jK.ReadOption(aeCore.g[878]);
                    string host = Ae5vj1jK.ReadOption(aeCore.g[879]);
                    string user = Ae5vj1jK.ReadOption(aeCore.g[880]);
                    string pass = Ae5vj1jK.ReadOption(aeCore.g[881]);
                    string fNam = Ae5vj1jK.ReadOption(aeCore.g[882]);
                    string fEma = Ae5vj1jK.ReadOption(aeCore.g[883]);
                    string useTLS = Ae5vj1jK.ReadOption(aeCore.g[884]);
                    string ssl = Ae5vj1jK.ReadOption(aeCore.g[885]);
                    if (attach == "true")
                        ssl = "true";
                    string startTLS = Ae5vj1jK.ReadOption(aeCore.g[886]);
                    string useStartTLS = Ae5vj1jK.ReadOption(aeCore.g[887]);
                    string signSSL = Ae5vj1jK.ReadOption(aeCore.g[888]);
                    string port = Ae5vj1jK.ReadOption(aeCore.g[889]);
                    if (string.IsNullOrEmpty(startTLS))
                    {
                        if (string.IsNullOrEmpty(port))
                            port = aeCore.g[890];
                    }
                    else if (startTLS == "true")
                    {
                        if (!string.IsNullOrEmpty(useStartTLS))
                            port = useStartTLS;
                        else if (!string.IsNullOrEmpty(signSSL))
                            port = signSSL;
                    }
                    else if (string.IsNullOrEmpty(port))
                        port = aeCore.g[890];
                    int prt;
                    // The same 587 fallback applies to an unparsable or empty port.
                    if (!int.TryParse(port, out prt)) prt = 587;
                    string user2 = Ae5vj1jK.ReadOption(aeCore.g[891]);
                    string pass2 = Ae5vj1jK.ReadOption(aeCore.g[892]);
                    if (winSend == "true")
                    {
                        if (string.IsNullOrEmpty(host))
                            return "!Error " + aeCore.g[893];
                        // In this route Debugging returns the recipient list as an error rather than
                        // showing it.
                        if (Debugging)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            sb.Append(aeCore.g[873]);
                            foreach (string u in addr)
                                sb.Append(Environment.NewLine).Append(u);
                            return "!Error " + sb.ToString();
                        }
                        using (MailMessage outlookMessage = new MailMessage())
                        {
                            err = await Ae0yz8b(pass, host, subject, message, ssl, user, addr, useDisplayName, file, user2, prt, fNam, fEma, useTLS, cts);

                        }
                    }
                    else
                    {
                        // As in the PDF step, a disabled option only shows aeCore.g[894], and the
                        // saved copy stays in place.
                        Ae5vj1jK.AeJ3y3jJ(aeCore.g[894]);
                    }
                }
            }

            else if (sendType != aeCore.g[867])
            {
                string[] ids11 = ids.Split(',');
                string outPath = null;
                if (IsSettingTrue(aeCore.g[869]))
                {
                    outPath = sendType;
                    string text = MailAccountStore.GetValue(sendType + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(text))
                        outPath = aeCore.AeX7v1b1b(text);
                }
                List<string> id9 = new List<string>();
                foreach (string col in ids11)
                {
                    if (!string.IsNullOrEmpty(col.Trim()) && col.Contains('@'))
                        id9.Add(col.Trim());
                }
                string sub2 = GetSetting(aeCore.g[870]);
                List<string> lines1 = GetSettingList(aeCore.g[871]);
                string bod2 = string.Empty;
                foreach (string line1 in lines1)
                    bod2 += line1 + Environment.NewLine;
                bool att2 = IsSettingTrue(aeCore.g[872]);
                if (Debugging)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(aeCore.g[873]);
                    foreach (string id10 in id9)
                        sb.Append(Environment.NewLine).Append(id10);
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[874] + sb.ToString());
                }
                else
                {
                    // The account route checks for cancellation before showing the status message.
                    if (cts.IsCancellationRequested) return aeCore.g[48];
                    Ae5vj1jK.AeJ3y3jJ(aeCore.g[875]);
                    if (string.IsNullOrEmpty(sendType))
                        err = aeCore.g[895];
                    else
                    {
                        string outPth = await MailAccountStore.GetTokenAsync(sendType, false, cts);
                        if (cts.IsCancellationRequested) err = aeCore.g[48];
                        else if (string.IsNullOrEmpty(outPth))
                            err = aeCore.g[896] + aeCore.MessageSeparator + sendType;
                        else
                        {
                            // The MailAccountStore sender receives the copy path and the attach
                            // flag from aeCore.g[872].
                            string winSend = await AeYZy(outPth, sendType, id9, outPath, sub2, bod2, file, att2, cts);
                            if (winSend != null && winSend.StartsWith('!'))
                                err = winSend;
                        }
                    }
                }
            }
            // The export's empty result comes back unless a send route set a message.
            return err;
        }
    }
}
