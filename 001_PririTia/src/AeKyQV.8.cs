/*
 * Holds three step handlers that each take a cancellation source and return a message string, or
 * null when nothing they run reports a problem. AeQY7bZ and Ae0qvB3q first build a target file
 * path in a chosen folder, from the source name and an optional date suffix. They then have
 * Ae2jBjj write the data there and pass the file to one of three delivery routes picked from
 * settings: the Ae5qX3yK service keyed by hs, a mail path through AeB1yw, or the AeQwww service
 * keyed by sendVia. The two differ in the write call they use and in the extension the written
 * file gets. Ae1x5k4xk instead works on the aeTable stored under "ᴁ Current Table" in Aekxz5w: it
 * resolves a column and a separator from settings, runs one of four table operations, and stores
 * the result back in place. Delivery results count as errors only when they start with '!'.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// Order matters here: the target path is checked and built first, then the file is
        /// written, and only after a write that does not throw are the delivery settings read. Any
        /// refusal before delivery returns at once, so nothing is sent for a file that was not
        /// written.
        /// </summary>
        private async Task<string> AeQY7bZ(string p, System.Threading.CancellationTokenSource cts)
        {
            // err stays null unless a delivery step sets it, so a plain success returns null.
            string err = null;
            // The source name starts as Ae7jJxw. For the Aek1z2qG.Ae2x4b0vx.GoogleSheets kind of
            // Ae2jBjj, a name is built instead in aeCore.Ae0q7x7jw from Ae2jBjj.AeV7zGZ plus
            // g[823], so the checks below see that built name.
            string destFN = Ae7jJxw;
            if (Ae2jBjj.AevZGq == Aek1z2qG.Ae2x4b0vx.GoogleSheets)
            {
                destFN = Path.Combine(aeCore.Ae0q7x7jw, Ae2jBjj.AeV7zGZ + aeCore.g[823]);
            }

            // The stem and extension are cut at the last dot further down, so a name that is
            // empty, has no dot or ends in a dot is refused here; "data." would leave nothing
            // after the dot.
            if (string.IsNullOrEmpty(destFN) || (!destFN.Contains('.')) || destFN.EndsWith(char.ToString('.')))
            {
                return aeCore.g[824];
            }

            // Folder choice: the g[826] value means use the folder part of Ae7jJxw, cut after the
            // last '/' (or, failing that, the last '\'), with the separator kept; the g[827] value
            // takes the folder from Aevz9y3g.Ae9xyg4q. If Ae7jJxw has neither separator, nf keeps
            // the setting value unchanged.
            string nf = Ae7xY5gk(aeCore.g[825]);
            if (nf == aeCore.g[826])
            {
                if (Ae7jJxw.Contains('/'))
                {
                    nf =
                        Ae7jJxw.Substring(0,
                            Ae7jJxw.LastIndexOf('/') + 1);
                }
                else if (Ae7jJxw.Contains('\\'))
                {
                    nf =
                        Ae7jJxw.Substring(0,
                            Ae7jJxw.LastIndexOf('\\') + 1);
                }
            }
            else if (nf == aeCore.g[827])
            {
                nf = Aevz9y3g.Ae9xyg4q(aeCore.g[828]);
            }

            // An empty folder falls back to aeCore.Ae0q7x7jw.
            if (string.IsNullOrEmpty(nf))
            {
                nf = aeCore.Ae0q7x7jw;
            }

            // A folder that starts with the g[829] prefix is refused before the existence check.
            // Both refusals put the folder into the returned message.
            if (nf.StartsWith(aeCore.g[829]))
            {
                return aeCore.g[830] + nf;
            }

            // The folder must already exist; it is not created here.
            if (!Directory.Exists(nf))
            {
                return aeCore.g[831] + nf;
            }

            // afdirL is the room left for the file name under a 213-character budget: a
            // 40-character folder leaves 173. The default date suffix is "-" plus a yyyy-MM-dd
            // date, which is 11 characters.
            var afdirL =
                213 - nf.Length;
            string afonpF =
                "-" + DateTime.Today.ToString("yyyy-MM-dd");

            string anfn, f, fn, fe;
            // anfn is the name setting. The g[826] value means source stem plus date. Any other
            // value is used as the name, and an empty one also falls back to source stem plus
            // date.
            anfn = Ae7xY5gk(aeCore.g[785]);
            f = Path.GetFileName(destFN);
            // f is checked again because the dot found in destFN could sit in a folder part, as in
            // "a.b\name".
            if (!f.Contains('.'))
            {
                return aeCore.g[824];
            }
            // fe is the source extension with its leading dot, as Path.GetExtension returns it.
            // Here it only strips a repeated extension from a typed name, since the written file
            // gets the g[834] extension.
            fe = Path.GetExtension(destFN);
            if (anfn == aeCore.g[826])
            {
                fn = f.Substring(0, f.LastIndexOf('.')) + afonpF;
            }
            else
            {
                fn = anfn;
                if (string.IsNullOrEmpty(anfn))
                {
                    fn = f.Substring(0, f.LastIndexOf('.')) +
                          afonpF;
                }

                // The name is cut at the first place fe occurs, so a typed "sales.csv" with fe
                // ".csv" becomes "sales".
                if (fn.EndsWith(fe))
                {
                    fn = fn.Substring(0, fn.IndexOf(fe));
                }

                // With the g[832] flag set, a date suffix in the g[833] format (default
                // yyyy-MM-dd) is appended. The name is first cut so that name plus suffix fit
                // afdirL: with afdirL 173 and an 11-character suffix, a 200-character name is cut
                // to 162.
                bool wfoftnF = AeQ8q1jB(aeCore.g[832]);
                if (wfoftnF)
                {
                    string tnfd = Ae7xY5gk(aeCore.g[833]);
                    if (string.IsNullOrEmpty(tnfd))
                    {
                        tnfd = "yyyy-MM-dd";
                    }

                    afonpF = "-" + DateTime.Today.ToString(tnfd);

                    if (fn.Length > afdirL - afonpF.Length)
                    {
                        fn = fn.Substring(0, afdirL - afonpF.Length);
                    }

                    fn += afonpF;
                }
            }

            // The listed characters become spaces and the ends are trimmed, so the name cannot add
            // path separators: "Q1: a/b" becomes "Q1  a b".
            fn = fn.Replace('\'', ' ').Replace('$', ' ')
                .Replace(':', ' ').Replace(';', ' ')
                .Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ')
                .Replace('[', ' ').Replace(']', ' ').Replace('!', ' ')
                .Trim();
            string dfN;
            // The full target is folder plus name plus the fixed g[834] extension. A result over
            // 218 characters is refused rather than written. The cut above only runs under the
            // g[832] flag and measures the name alone, so this check still applies.
            dfN = Path.Combine(nf, fn + aeCore.g[834]);
            if (dfN.Length > 218)
            {
                return aeCore.g[835];
            }

            string hs, hsv, hsp;
            bool secure, rdst;
            // secure and rdst are read once and go straight to Ae2jBjj.AeXz5x5k.
            secure = AeQ8q1jB(aeCore.g[836]);
            rdst = AeQ8q1jB(aeCore.g[837]);

            await Task.Delay(50);

            // When aeCore.Aekq8xk returns true for the target, aeCore.AekqX2x is run on that path
            // before the write. If either call or the write throws, the method returns "!Error "
            // with the exception message and no delivery is tried.
            try
            {
                if (aeCore.Aekq8xk(dfN))
                {
                    aeCore.AekqX2x(dfN);
                }

                await Ae2jBjj.AeXz5x5k(dfN, secure,
                    rdst, cts);
            }
            catch (Exception x)
            {
                return "!Error " + aeCore.g[838] + x?.Message;
            }

            // When sendVia is empty, it becomes g[841] if the comma list hsv is empty and g[842]
            // otherwise. The routes below are tried in a fixed order: a non-empty hs wins over
            // sendVia; then g[842] takes the mail branch; then any value other than g[841] takes
            // the AeQwww branch. With g[841], nothing is delivered and err is returned unchanged.
            string sendVia = Ae7xY5gk(aeCore.g[568]);
            hs = Ae7xY5gk(aeCore.g[839]);
            hsv = Aeq6y8gz(aeCore.g[840]);
            if (string.IsNullOrEmpty(sendVia))
            {
                if (string.IsNullOrEmpty(hsv))
                {
                    sendVia = aeCore.g[841];
                }
                else
                {
                    sendVia = aeCore.g[842];
                }
            }

            // hs route. hsp stays null unless the g[843] flag is set. In that case it starts as hs
            // and is replaced by aeCore.Aexk1bx of the value Ae5qX3yK.Aeq5xjZ returns for hs plus
            // g[22], whenever that value is non-empty.
            if (!string.IsNullOrEmpty(hs))
            {
                string s = hsv;
                string[] pwv = s.Split(',');
                hsp = null;
                if (AeQ8q1jB(aeCore.g[843]))
                {
                    hsp = hs;
                    string shpd = Ae5qX3yK.Aeq5xjZ(hs + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(shpd))
                    {
                        hsp = aeCore.Aexk1bx(shpd);
                    }
                }

                // Only trimmed, non-blank entries containing '@' are kept: "a@x, ,bob" yields just
                // "a@x".
                List<string> works = new List<string>();
                foreach (var ss in pwv)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        works.Add(ss.Trim());
                    }
                }

                // shs is passed on as read. smb joins every line from AeQV8wv with
                // Environment.NewLine after each one, so two lines end with a trailing newline.
                string shs, smb;
                shs = Ae7xY5gk(aeCore.g[844])
                    ;
                var relL = AeQV8wv(aeCore.g[845]);
                smb = string.Empty;

                foreach (var ss in relL)
                {
                    smb += ss + Environment.NewLine;
                }

                bool rza;
                rza = AeQ8q1jB(aeCore.g[846]);

                // When Aek3xQ9w is set, nothing is sent. The kept addresses, one per line after
                // g[847], go to Aevz9y3g.AeJbV8q, and err, still null here, is returned.
                if (Aek3xQ9w)
                {
                    StringBuilder sbcs = new StringBuilder();
                    sbcs.Append(aeCore.g[847]);
                    foreach (string wri in works)
                    {
                        sbcs.Append(Environment.NewLine).Append(wri);
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[848] + sbcs.ToString());
                    return err;
                }

                // Cancellation is checked before the status message and the fetch, and again after
                // the fetch; either check returns g[48].
                if (cts.IsCancellationRequested)
                {
                    return aeCore.g[48];
                }

                Aevz9y3g.AeJbV8q(aeCore.g[849]);

                if (string.IsNullOrEmpty(hs))
                {
                    err = aeCore.g[850];
                }
                else
                {
                    // An empty qd from Ae5qX3yK.Aebw7b gives an error that names hs. AeQQv's
                    // result is kept only when it starts with '!'; any other returned text is
                    // dropped and err stays null.
                    string qd = await Ae5qX3yK.Aebw7b(hs, false, cts);

                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = aeCore.g[48];
                    }
                    else if (string.IsNullOrEmpty(qd))
                    {
                        err = aeCore.g[851] + hs;
                    }
                    else
                    {
                        string re = await AeQQv(qd, hs, works, hsp,
                            shs, smb, dfN,
                            rza, cts);

                        if (re != null && re.StartsWith(char.ToString('!')))
                        {
                            err = re;
                        }
                    }
                }
            }
            else if (sendVia == aeCore.g[842])
            {
                // Mail branch. protect is the same g[843] flag the other routes use for hsp,
                // passed straight to AeB1yw here. If no address passes the '@' filter, nothing is
                // sent and err stays null.
                string s = hsv;
                string[] ge = s.Split(',');
                bool protect = AeQ8q1jB(aeCore.g[843]);
                List<string> recipients = new List<string>();
                foreach (var ss in ge)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        recipients.Add(ss.Trim());
                    }
                }

                string sp, sps, zipSetting;
                sp = Ae7xY5gk(aeCore.g[844])
                    ;
                var gf = AeQV8wv(aeCore.g[845]);
                sps = string.Empty;

                foreach (var ss in gf)
                {
                    sps += ss + Environment.NewLine;
                }

                // zipSetting is read as text, and only the exact string "true" forces mailZip to
                // "true"; otherwise mailZip keeps its own setting.
                zipSetting = Ae7xY5gk(aeCore.g[846]);
                if (recipients.Count > 0)
                {
                    string mailOn, mailServer, mailUser, mailFrom, mailPassword, mailSsl, mailAuth, mailZip,
                        altMode, altPrimary, altSecondary, altResult;
                    mailOn = Aevz9y3g.Ae9xyg4q(aeCore.g[852]);
                    mailServer = Aevz9y3g.Ae9xyg4q(aeCore.g[853]);
                    mailUser = Aevz9y3g.Ae9xyg4q(aeCore.g[854]);
                    mailFrom = Aevz9y3g.Ae9xyg4q(aeCore.g[855]);
                    mailPassword = Aevz9y3g.Ae9xyg4q(aeCore.g[856]);
                    mailSsl = Aevz9y3g.Ae9xyg4q(aeCore.g[857]);
                    mailAuth = Aevz9y3g.Ae9xyg4q(aeCore.g[858]);
                    mailZip = Aevz9y3g.Ae9xyg4q(aeCore.g[859]);
                    if (zipSetting == "true")
                    {
                        mailZip = "true";
                    }

                    // Port choice: with altMode empty or anything other than "true", altResult is
                    // kept, or set to g[864] when empty. With altMode "true", altPrimary wins,
                    // then altSecondary; otherwise altResult stays as read. Text that does not
                    // parse as an int gives 587, so altMode "true" with all three empty uses 587,
                    // while altPrimary "465" gives 465.
                    altMode = Aevz9y3g.Ae9xyg4q(aeCore.g[860]);
                    altPrimary = Aevz9y3g.Ae9xyg4q(aeCore.g[861]);
                    altSecondary = Aevz9y3g.Ae9xyg4q(aeCore.g[862]);
                    altResult = Aevz9y3g.Ae9xyg4q(aeCore.g[863]);
                    if (string.IsNullOrEmpty(altMode))
                    {
                        if (string.IsNullOrEmpty(altResult))
                        {
                            altResult = aeCore.g[864];
                        }
                    }
                    else if (altMode == "true")
                    {
                        if (!string.IsNullOrEmpty(altPrimary))
                        {
                            altResult = altPrimary;
                        }
                        else if (!string.IsNullOrEmpty(altSecondary))
                        {
                            altResult = altSecondary;
                        }
                    }
                    else if (string.IsNullOrEmpty(altResult))
                    {
                        altResult = aeCore.g[864];
                    }

                    int port;
                    if (!int.TryParse(altResult, out port))
                    {
                        port = 587;
                    }
                    string mailOption = Aevz9y3g.Ae9xyg4q(aeCore.g[865]);
                    Aevz9y3g.Ae9xyg4q(aeCore.g[866]);
                    // Mail goes out only when mailOn is exactly "true". A missing mailServer
                    // returns an error before any sending. When mailOn is not "true", only the
                    // g[868] message is passed to Aevz9y3g.AeJbV8q and err stays null.
                    if (mailOn == "true")
                    {
                        if (string.IsNullOrEmpty(mailServer))
                        {
                            return "!Error " + aeCore.g[867];
                        }

                        // Unlike the other routes, a set Aek3xQ9w here returns the address list as
                        // an "!Error " result instead of only reporting it.
                        if (Aek3xQ9w)
                        {
                            StringBuilder dwq = new StringBuilder();
                            dwq.Append(aeCore.g[847]);
                            foreach (var ss in recipients)
                            {
                                dwq.Append(Environment.NewLine).Append(ss);
                            }

                            return "!Error " + dwq.ToString();
                        }

                        using (new System.Net.Mail.MailMessage())
                        {
                            // err becomes whatever AeB1yw returns, without further checks, and
                            // that is the method's result.
                            err = await AeB1yw(mailFrom, mailServer, sp, sps, mailZip, mailUser,
                                recipients, protect, dfN,
                                mailOption, port, mailPassword, mailSsl, mailAuth,
                                cts);
                        }
                    }
                    else
                    {
                        Aevz9y3g.AeJbV8q(aeCore.g[868]);
                    }
                }
            }
            else if (sendVia != aeCore.g[841])
            {
                // AeQwww branch: it follows the hs branch, but keys everything on sendVia and
                // calls AeQwww and Ae5by7g in place of Ae5qX3yK and AeQQv.
                string s = hsv;
                string[] ge = s.Split(',');
                hsp = null;
                if (AeQ8q1jB(aeCore.g[843]))
                {
                    hsp = sendVia;
                    string gfs = AeQwww.Aeq5xjZ(sendVia + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(gfs))
                    {
                        hsp = aeCore.Aexk1bx(gfs);
                    }
                }

                List<string> works = new List<string>();
                foreach (var ss in ge)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        works.Add(ss.Trim());
                    }
                }

                string shs, smb;
                shs = Ae7xY5gk(aeCore.g[844]);
                var relL = AeQV8wv(aeCore.g[845]);
                smb = string.Empty;

                foreach (var ss in relL)
                {
                    smb += ss + Environment.NewLine;
                }

                bool rza;
                rza = AeQ8q1jB(aeCore.g[846]);

                // A set Aek3xQ9w reports the addresses and then falls through to return err
                // without sending.
                if (Aek3xQ9w)
                {
                    StringBuilder qw = new StringBuilder();
                    qw.Append(aeCore.g[847]);
                    foreach (string z in works)
                    {
                        qw.Append(Environment.NewLine).Append(z);
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[848] + qw.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[849]);

                    if (string.IsNullOrEmpty(sendVia))
                    {
                        err = aeCore.g[869];
                    }
                    else
                    {
                        // An empty dt from AeQwww.Aebw7b gives g[870] followed by aeCore.AeKb0q6z
                        // and sendVia. Ae5by7g's result is kept only when it starts with '!'.
                        string dt = await AeQwww.Aebw7b(sendVia, false, cts);

                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(dt))
                        {
                            err = aeCore.g[870] + aeCore.AeKb0q6z + sendVia;
                        }
                        else
                        {
                            string r = await
                                Ae5by7g(dt, sendVia, works, hsp,
                                    shs, smb, dfN, rza, cts);
                            if (r != null && r.StartsWith(char.ToString('!')))
                            {
                                err = r;
                            }
                        }
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Builds the path and delivers the file as AeQY7bZ does, with two differences: the written
        /// file keeps the source extension fe, and the write goes through Ae2jBjj.AeJZQw. A
        /// non-empty result from that call is returned at once, so nothing is delivered after a
        /// write that reports a problem.
        /// </summary>
        private async Task<string> Ae0qvB3q(string p, System.Threading.CancellationTokenSource cts)
        {
            string destFN = Ae7jJxw;
            if (Ae2jBjj.AevZGq == Aek1z2qG.Ae2x4b0vx.GoogleSheets)
            {
                destFN = Path.Combine(aeCore.Ae0q7x7jw, Ae2jBjj.AeV7zGZ + aeCore.g[823]);
            }

            if (string.IsNullOrEmpty(destFN) || (!destFN.Contains('.')) || destFN.EndsWith(char.ToString('.')))
            {
                return aeCore.g[824];
            }

            string nf = Ae7xY5gk(aeCore.g[825]);
            if (nf == aeCore.g[826])
            {
                if (Ae7jJxw.Contains('/'))
                {
                    nf =
                        Ae7jJxw.Substring(0,
                            Ae7jJxw.LastIndexOf('/') + 1);
                }
                else if (Ae7jJxw.Contains('\\'))
                {
                    nf =
                        Ae7jJxw.Substring(0,
                            Ae7jJxw.LastIndexOf('\\') + 1);
                }
            }
            else if (nf == aeCore.g[827])
            {
                nf = Aevz9y3g.Ae9xyg4q(aeCore.g[828]);
            }

            if (string.IsNullOrEmpty(nf))
            {
                nf = aeCore.Ae0q7x7jw;
            }

            if (nf.StartsWith(aeCore.g[829]))
            {
                return aeCore.g[830] + nf;
            }

            if (!Directory.Exists(nf))
            {
                return aeCore.g[831] + nf;
            }

            // This uses the same 213-character name budget and 11-character default date suffix as
            // AeQY7bZ.
            var afdirL =
                213 - nf.Length;

            string nr = DateTime.Today.ToString("yyyy-MM-dd");
            string afonpF =
                "-" + nr;

            string anfn, f, fn, fe;
            anfn = Ae7xY5gk(aeCore.g[785]);
            f = Path.GetFileName(destFN);
            if (!f.Contains('.'))
            {
                return aeCore.g[824];
            }
            // fe is the text from the last dot on, dot included, so "report.xlsx" gives ".xlsx".
            // Unlike in AeQY7bZ, it becomes the extension of the written file.
            fe = f.Substring(f.LastIndexOf('.'));
            if (anfn == aeCore.g[826])
            {
                fn = f.Substring(0, f.LastIndexOf('.')) + afonpF;
            }
            else
            {
                fn = anfn;
                if (string.IsNullOrEmpty(anfn))
                {
                    fn = f.Substring(0, f.LastIndexOf('.')) +
                          afonpF;
                }

                // The typed name is lowercased before the search while fe keeps its case, and the
                // cut happens only when the match lies past position 0. "Sales.xlsx" with fe
                // ".xlsx" becomes "Sales", but a name that is only ".xlsx" is kept whole.
                int nv = fn.ToLower().IndexOf(fe);
                if (nv > 0)
                {
                    fn = fn.Substring(0, nv);
                }

                bool wfoftnF = AeQ8q1jB(aeCore.g[832]);
                if (wfoftnF)
                {
                    string tnfd = Ae7xY5gk(aeCore.g[833]);
                    if (string.IsNullOrEmpty(tnfd))
                    {
                        tnfd = "yyyy-MM-dd";
                    }

                    afonpF = "-" + DateTime.Today.ToString(tnfd);

                    if (fn.Length > afdirL - afonpF.Length)
                    {
                        fn = fn.Substring(0, afdirL - afonpF.Length);
                    }

                    fn += afonpF;
                }
            }

            fn = fn.Replace('\'', ' ').Replace('$', ' ')
                .Replace(':', ' ').Replace(';', ' ')
                .Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ')
                .Replace('[', ' ').Replace(']', ' ').Replace('!', ' ')
                .Trim();
            string dfN;
            // The target joins folder, cleaned name and fe, and the same 218-character limit
            // applies.
            dfN = Path.Combine(nf, fn + fe);
            if (dfN.Length > 218)
            {
                return aeCore.g[835];
            }

            string hs, hsv, hsp;

            await Task.Delay(50);

            string err;
            try
            {
                if (aeCore.Aekq8xk(dfN))
                {
                    aeCore.AekqX2x(dfN);
                }

                // A write that reports nothing lets err reach the delivery steps as null or empty.
                err = await Ae2jBjj.AeJZQw(dfN, cts);
                if (!string.IsNullOrEmpty(err))
                {
                    return err;
                }
            }
            catch (Exception ae)
            {
                return "!Error " + aeCore.g[838] + ae?.Message;
            }

            // Delivery from here repeats AeQY7bZ's routing, except that a set Aek3xQ9w in the hs
            // route falls through to return err instead of returning at once.
            string sendVia = Ae7xY5gk(aeCore.g[568]);
            hs = Ae7xY5gk(aeCore.g[839]);
            hsv = Aeq6y8gz(aeCore.g[840]);
            if (string.IsNullOrEmpty(sendVia))
            {
                if (string.IsNullOrEmpty(hsv))
                {
                    sendVia = aeCore.g[841];
                }
                else
                {
                    sendVia = aeCore.g[842];
                }
            }

            if (!string.IsNullOrEmpty(hs))
            {
                string s = hsv;
                string[] pwv = s.Split(',');
                hsp = null;
                if (AeQ8q1jB(aeCore.g[843]))
                {
                    hsp = hs;
                    string shpd = Ae5qX3yK.Aeq5xjZ(hs + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(shpd))
                    {
                        hsp = aeCore.Aexk1bx(shpd);
                    }
                }

                List<string> works = new List<string>();
                foreach (var ss in pwv)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        works.Add(ss.Trim());
                    }
                }

                string shs, smb;
                shs = Ae7xY5gk(aeCore.g[844])
                    ;
                var relL = AeQV8wv(aeCore.g[845]);
                smb = string.Empty;

                foreach (var ss in relL)
                {
                    smb += ss + Environment.NewLine;
                }

                bool rza;
                rza = AeQ8q1jB(aeCore.g[846]);

                if (Aek3xQ9w)
                {
                    StringBuilder cd = new StringBuilder();
                    cd.Append(aeCore.g[847]);
                    foreach (string wri in works)
                    {
                        cd.Append(Environment.NewLine).Append(wri);
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[848] + cd.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[849]);

                    if (string.IsNullOrEmpty(hs))
                    {
                        err = aeCore.g[850];
                    }
                    else
                    {
                        string qd = await Ae5qX3yK.Aebw7b(hs, false, cts);

                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(qd))
                        {
                            err = aeCore.g[851] + hs;
                        }
                        else
                        {
                            string re = await AeQQv(qd, hs, works, hsp,
                                shs, smb, dfN,
                                rza, cts);

                            if (re != null && re.StartsWith(char.ToString('!')))
                            {
                                err = re;
                            }
                        }
                    }
                }
            }
            else if (sendVia == aeCore.g[842])
            {
                string s = hsv;
                string[] ge = s.Split(',');
                bool protect = AeQ8q1jB(aeCore.g[843]);

                List<string> recipients = new List<string>();
                foreach (var ss in ge)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        recipients.Add(ss.Trim());
                    }
                }

                string sp, sps, zipSetting;
                sp = Ae7xY5gk(aeCore.g[844])
                    ;
                var gf = AeQV8wv(aeCore.g[845]);
                sps = string.Empty;

                foreach (var ss in gf)
                {
                    sps += ss + Environment.NewLine;
                }

                // zipSetting, the port choice and the mail checks follow AeQY7bZ exactly.
                zipSetting = Ae7xY5gk(aeCore.g[846]);
                if (recipients.Count > 0)
                {
                    string mailOn, mailServer, mailUser, mailFrom, mailPassword, mailSsl, mailAuth, mailZip,
                        altMode, altPrimary, altSecondary, altResult;
                    mailOn = Aevz9y3g.Ae9xyg4q(aeCore.g[852]);
                    mailServer = Aevz9y3g.Ae9xyg4q(aeCore.g[853]);
                    mailUser = Aevz9y3g.Ae9xyg4q(aeCore.g[854]);
                    mailFrom = Aevz9y3g.Ae9xyg4q(aeCore.g[855]);
                    mailPassword = Aevz9y3g.Ae9xyg4q(aeCore.g[856]);
                    mailSsl = Aevz9y3g.Ae9xyg4q(aeCore.g[857]);
                    mailAuth = Aevz9y3g.Ae9xyg4q(aeCore.g[858]);
                    mailZip = Aevz9y3g.Ae9xyg4q(aeCore.g[859]);
                    if (zipSetting == "true")
                    {
                        mailZip = "true";
                    }

                    altMode = Aevz9y3g.Ae9xyg4q(aeCore.g[860]);
                    altPrimary = Aevz9y3g.Ae9xyg4q(aeCore.g[861]);
                    altSecondary = Aevz9y3g.Ae9xyg4q(aeCore.g[862]);
                    altResult = Aevz9y3g.Ae9xyg4q(aeCore.g[863]);
                    if (string.IsNullOrEmpty(altMode))
                    {
                        if (string.IsNullOrEmpty(altResult))
                        {
                            altResult = aeCore.g[864];
                        }
                    }
                    else if (altMode == "true")
                    {
                        if (!string.IsNullOrEmpty(altPrimary))
                        {
                            altResult = altPrimary;
                        }
                        else if (!string.IsNullOrEmpty(altSecondary))
                        {
                            altResult = altSecondary;
                        }
                    }
                    else if (string.IsNullOrEmpty(altResult))
                    {
                        altResult = aeCore.g[864];
                    }

                    int port;
                    if (!int.TryParse(altResult, out port))
                    {
                        port = 587;
                    }
                    string mailOption = Aevz9y3g.Ae9xyg4q(aeCore.g[865]);
                    Aevz9y3g.Ae9xyg4q(aeCore.g[866]);
                    if (mailOn == "true")
                    {
                        if (string.IsNullOrEmpty(mailServer))
                        {
                            return "!Error " + aeCore.g[867];
                        }

                        if (Aek3xQ9w)
                        {
                            StringBuilder zv = new StringBuilder();
                            zv.Append(aeCore.g[847]);
                            foreach (string z in recipients)
                            {
                                zv.Append(Environment.NewLine).Append(z);
                            }

                            return "!Error " + zv.ToString();
                        }

                        using (new System.Net.Mail.MailMessage())
                        {
                            err = await AeB1yw(mailFrom, mailServer, sp, sps, mailZip, mailUser,
                                recipients, protect, dfN,
                                mailOption, port, mailPassword, mailSsl, mailAuth,
                                cts);
                        }
                    }
                    else
                    {
                        Aevz9y3g.AeJbV8q(aeCore.g[868]);
                    }
                }
            }
            else if (sendVia != aeCore.g[841])
            {
                string s = hsv;
                string[] ge = s.Split(',');
                hsp = null;
                if (AeQ8q1jB(aeCore.g[843]))
                {
                    hsp = sendVia;
                    string gfs = AeQwww.Aeq5xjZ(sendVia + aeCore.g[22]);
                    if (!string.IsNullOrEmpty(gfs))
                    {
                        hsp = aeCore.Aexk1bx(gfs);
                    }
                }

                List<string> works = new List<string>();
                foreach (var ss in ge)
                {
                    if (!string.IsNullOrEmpty(ss.Trim()) && (ss.Contains('@')))
                    {
                        works.Add(ss.Trim());
                    }
                }

                string shs, smb;
                shs = Ae7xY5gk(aeCore.g[844]);
                var relL = AeQV8wv(aeCore.g[845]);
                smb = string.Empty;

                foreach (var ss in relL)
                {
                    smb += ss + Environment.NewLine;
                }

                bool rza;
                rza = AeQ8q1jB(aeCore.g[846]);

                if (Aek3xQ9w)
                {
                    StringBuilder qw = new StringBuilder();
                    qw.Append(aeCore.g[847]);
                    foreach (string z in works)
                    {
                        qw.Append(Environment.NewLine).Append(z);
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[848] + qw.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested)
                    {
                        return aeCore.g[48];
                    }

                    Aevz9y3g.AeJbV8q(aeCore.g[849]);

                    if (string.IsNullOrEmpty(sendVia))
                    {
                        err = aeCore.g[869];
                    }
                    else
                    {
                        string dt = await AeQwww.Aebw7b(sendVia, false, cts);

                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        {
                            err = aeCore.g[48];
                        }
                        else if (string.IsNullOrEmpty(dt))
                        {
                            err = aeCore.g[870] + aeCore.AeKb0q6z + sendVia;
                        }
                        else
                        {
                            string r = await
                                Ae5by7g(dt, sendVia, works, hsp,
                                    shs, smb, dfN, rza, cts);
                            if (r != null && r.StartsWith(char.ToString('!')))
                            {
                                err = r;
                            }
                        }
                    }
                }
            }

            return err;
        }

        /// <summary>
        /// Applies one table operation to the table kept under "ᴁ Current Table" in Aekxz5w,
        /// creating a new aeTable(this) there on first use. An error text is returned only when a
        /// column cannot be resolved or an operation reports one, and in that case the stored table
        /// is left as it was.
        /// </summary>
        private async Task<string> Ae1x5k4xk(string p, System.Threading.CancellationTokenSource cts)
        {
            if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                Aekxz5w.Add("ᴁ Current Table",
                    new aeTable(this));
            }

            aeTable table = Aekxz5w["ᴁ Current Table"];

            // A table whose Aek3xqV is 0 is left alone, and null is returned before any setting is
            // read.
            if (table.Aek3xqV == 0)
            {
                return null;
            }

            string err = null;
            SortedDictionary<int, string> headers = table.AeJBQ6w;
            _ = table.Ae7x4xK0v;
            // gh, hl and lv are flags passed to the operations: gh goes to all four, while hl and
            // lv go only to the two Ae7q3gYQ forms.
            bool byNumber = AeQ8q1jB(aeCore.g[622]);
            bool gh = AeQ8q1jB(aeCore.g[719]);
            bool hl = AeQ8q1jB(aeCore.g[871]);
            bool lv = AeQ8q1jB(aeCore.g[872]);
            string action = Ae7xY5gk(aeCore.g[790]);
            string columnList =
                Aeq6y8gz(aeCore.g[793]);
            // A g[722] value (any case) means the actual choice is read from g[794]. That text is
            // then mapped, ignoring case, to a space, a comma, a tab, a newline, or the g[729] or
            // g[732] strings; unmatched text is used as the separator literally.
            string separator = Ae7xY5gk(aeCore.g[721]);
            if (separator.Equals(aeCore.g[722], StringComparison.OrdinalIgnoreCase))
            {
                separator = Ae7xY5gk(aeCore.g[794]);
            }

            if (separator.Equals(aeCore.g[725], StringComparison.OrdinalIgnoreCase))
            {
                separator = char.ToString(' ');
            }
            else if (separator.Equals(aeCore.g[726], StringComparison.OrdinalIgnoreCase))
            {
                separator = char.ToString(',');
            }
            else if (separator.Equals(aeCore.g[727], StringComparison.OrdinalIgnoreCase))
            {
                separator = "\t";
            }
            else if (separator.Equals(aeCore.g[728], StringComparison.OrdinalIgnoreCase))
            {
                separator = aeCore.g[729];
            }
            else if (separator.Equals(aeCore.g[730], StringComparison.OrdinalIgnoreCase))
            {
                separator = "\n";
            }
            else if (separator.Equals(aeCore.g[731], StringComparison.OrdinalIgnoreCase))
            {
                separator = aeCore.g[732];
            }

            // column ends as a zero-based index into headers; otherwise the method returns g[873]
            // with the reference that failed.
            int column = -1;
            int oldC =
                table.AeJBQ6w.Count;
            List<int> columns;

            if (byNumber)
            {
                // aeCore.AejgYV turns the reference into an index. -1, or an index at or past the
                // header count oldC, is rejected, so with 5 headers index 4 passes and 5 fails.
                string columnRef = Ae7xY5gk(aeCore.g[577]);
                column = aeCore.AejgYV(columnRef);
                if (column == -1 || column >= oldC)
                {
                    return aeCore.g[873] + aeCore.AeKb0q6z + columnRef;
                }
            }
            else
            {
                // Headers are read by keys 0 to Count-1 and compared after ToLower, so "Total"
                // matches "TOTAL". The first match wins when names repeat. The lookup needs keys 0
                // to Count-1, since headers[te] is indexed directly.
                string fn = Ae7xY5gk(aeCore.g[576]);
                for (int fe = headers.Count, te = 0; te < fe; te++)
                {
                    if (fn.ToLower() == headers[te].ToLower())
                    {
                        column = te;
                        break;
                    }
                }

                if (column == -1)
                {
                    return aeCore.g[873] + aeCore.AeKb0q6z + fn;
                }
            }

            // columns keeps only the comma-list entries int.TryParse accepts, so "2, 4,x" gives 2
            // and 4, because surrounding spaces still parse. Only the g[802] action uses it.
            columns = new List<int>();

            if (!string.IsNullOrEmpty(columnList))
            {
                foreach (var ss in columnList.Split(','))
                {
                    int n = 0;
                    if (int.TryParse(ss, out n))
                    {
                        columns.Add(n);
                    }
                }
            }

            // Each action stores its result in place of the current table only when that result's
            // Aevw5qy is empty; otherwise Aevw5qy is returned and the previous table stays. The
            // first two actions call the two Ae7q3gYQ overloads, which differ only by the columns
            // list.
            if (action.Equals(aeCore.g[721], StringComparison.Ordinal))
            {
                aeTable result = await table.Ae7q3gYQ(column, separator,
                    gh, hl, lv, cts);
                if (string.IsNullOrEmpty(result.Aevw5qy))
                {
                    Aekxz5w["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.Aevw5qy;
                }
            }
            else if (action.Equals(aeCore.g[802], StringComparison.Ordinal))
            {
                aeTable result = await table.Ae7q3gYQ(column, separator, columns,
                    gh, hl, lv, cts);
                if (string.IsNullOrEmpty(result.Aevw5qy))
                {
                    Aekxz5w["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.Aevw5qy;
                }
            }
            else if (action.Equals(aeCore.g[874], StringComparison.Ordinal))
            {
                // Aeb1k8v and AeQK1x2y take just the column, gh and the cancellation source;
                // neither uses the separator or the columns list.
                aeTable result = await table.Aeb1k8v(column, gh,
                    cts);
                if (string.IsNullOrEmpty(result.Aevw5qy))
                {
                    Aekxz5w["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.Aevw5qy;
                }
            }
            else if (action.Equals(aeCore.g[875], StringComparison.Ordinal))
            {
                aeTable result =
                    await table.AeQK1x2y(column, gh, cts);
                if (string.IsNullOrEmpty(result.Aevw5qy))
                {
                    Aekxz5w["ᴁ Current Table"] = result;
                }
                else
                {
                    return result.Aevw5qy;
                }
            }

            // err is never set in this method, so reaching here returns null, including for an
            // action outside the four handled.
            return err;
        }
    }
}
