/*
 * Three asynchronous steps on shared settings and a shared table map, each returning null or empty
 * when it succeeds and a message string otherwise. The two export methods resolve a target folder
 * and a dated file name from the current source path, save the data there, and then run one
 * follow-up. That follow-up is either updating a record at a configured address, emailing the
 * saved file, or editing a comment at a location taken from a setting. The third method regroups
 * the table stored under "ᴁ Current Table" by one column and puts the regrouped copy back under
 * that key. Settings are read through Aex0yKK (text), AeQ4qq3x (flags), AeQybZ, Aeqv5vY (lines)
 * and Ae3v9zjZ.AeX1ykQ, and progress notes go out through Ae3v9zjZ.AeJb2qz.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {

        /// <summary>
        /// Saves through AejV9w9q.Aej4gwy, passing the color and column flags, under a fixed
        /// extension from aeCore.g[827]. It then runs the follow-up chosen from the address and
        /// name settings. The result is null or empty on success; a save failure returns "!Error "
        /// plus the exception message, and follow-up failures return the string they produced.
        /// </summary>
        private async Task<string> Ae8qYX2z(string p, CancellationTokenSource cts)
        {
            //get the filename and folder path
            string err = null;
            // The source path is normally AejJzX, but for a GoogleSheets source it is built inside
            // aeCore.Ae5q9x8zy from AevZxq and a fixed suffix.
            string full_path = AejJzX;
            if (AejV9w9q.AeV4z2xJ == AeXGb0w.Ae2xBzy.GoogleSheets) { full_path = Path.Combine(aeCore.Ae5q9x8zy, AejV9w9q.AevZxq + aeCore.g[816]); }
            // The path must contain a dot that is not the last character, so that a base name and
            // an extension can be split off later; "report." and "report" are both rejected here.
            if (String.IsNullOrEmpty(full_path) || !full_path.Contains('.') || full_path.EndsWith('.')) { return aeCore.g[817]; }


            // The folder setting has two special values: aeCore.g[819] means the source's own
            // folder and aeCore.g[820] means a folder read from another setting. Any other value
            // is used as the folder path itself.
            string file_folder = Aex0yKK(aeCore.g[818]);
            if (file_folder == aeCore.g[819])
            {
                // Cuts AejJzX, not full_path, after its last '/' or else its last '\\', keeping
                // the separator; "C:\\data\\sales.xlsx" gives "C:\\data\\". A path with neither
                // separator leaves the setting's own value in place.
                if (AejJzX.Contains('/')) { file_folder = AejJzX.Substring(0, AejJzX.LastIndexOf('/') + 1); }
                else if (AejJzX.Contains('\\')) { file_folder = AejJzX.Substring(0, AejJzX.LastIndexOf('\\') + 1); }
            }
            else if (file_folder == aeCore.g[820])
            {
                file_folder = Ae3v9zjZ.AeX1ykQ(aeCore.g[821]);
            }
            // An empty folder, whether it came from the setting or from the derivation above,
            // falls back to aeCore.Ae5q9x8zy.
            if (String.IsNullOrEmpty(file_folder)) { file_folder = aeCore.Ae5q9x8zy; }
            // Folders that start with the prefix in aeCore.g[822] are refused, and the folder is
            // appended to the returned message.
            if (file_folder.StartsWith(aeCore.g[822]))
            {
                return aeCore.g[823] + file_folder;
            }
            // The folder is only checked for existence and is not created, so a missing folder
            // ends the export before anything is written.
            if (!Directory.Exists(file_folder)) { return aeCore.g[824] + file_folder; }

            // Budget for the name part: 213 minus the folder length, so a 40-character folder
            // leaves 173 characters for the name and the date suffix.
            var max_save_length = 213 - file_folder.Length;
            // The default suffix is a dash followed by today's date in year-month-day form. It is
            // replaced below only when the date option is on.
            string dt = "-" + DateTime.Today.ToString("yyyy-MM-dd");
            // Path.GetFileName keeps every dot, so the base name below is cut at the last dot
            // only; "sales.q1.xlsx" yields the base "sales.q1".
            string file_new_name = Aex0yKK(aeCore.g[778]);
            string file_name = Path.GetFileName(full_path);
            if (!file_name.Contains('.')) { return aeCore.g[817]; }
            string file_extension = Path.GetExtension(full_path);
            // When the name setting equals aeCore.g[819], the new name is the source base name
            // plus the default date suffix, and the date option below is skipped.
            if (file_new_name == aeCore.g[819]) { file_new_name = file_name.Substring(0, file_name.LastIndexOf('.')) + dt; }
            else
            {
                if (String.IsNullOrEmpty(file_new_name)) { file_new_name = file_name.Substring(0, file_name.LastIndexOf('.')) + dt; }
                // A configured name that ends with the source extension is cut at the first place
                // that extension occurs, so "report.xlsx" with ".xlsx" becomes "report".
                if (file_new_name.EndsWith(file_extension)) { file_new_name = file_new_name.Substring(0, file_new_name.IndexOf(file_extension)); }
                // With the date option on, the suffix uses the format from the setting, or
                // year-month-day when that setting is empty. The name is shortened first so that
                // name plus suffix fits the budget; a budget of 173 with an 11-character suffix
                // keeps at most 162 name characters.
                if (AeQ4qq3x(aeCore.g[825]))
                {
                    string date_string = Aex0yKK(aeCore.g[826]);
                    if (String.IsNullOrEmpty(date_string)) { date_string = "yyyy-MM-dd"; }
                    dt = "-" + DateTime.Today.ToString(date_string);
                    if (file_new_name.Length > (max_save_length - dt.Length) ) { file_new_name = file_new_name.Substring(0, max_save_length - dt.Length); }
                    file_new_name = file_new_name + dt;
                }
            }
            //this modifies the file name to conform the filesystem rules.
            file_new_name = file_new_name.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            // By this point quotes, '$', ':', ';', commas, slashes, brackets and '!' have become
            // spaces and the ends are trimmed. The saved file takes the extension from
            // aeCore.g[827], not the source's own extension.
            var save_file_name = Path.Combine(file_folder, file_new_name + aeCore.g[827]);
            // The combined path is capped at 218 characters, which is 5 more than the name budget
            // above. The cap covers the extension and the separator that Path.Combine may insert.
            if (save_file_name.Length > 218) { return aeCore.g[828]; }
            // These two flags are only forwarded to the save call and play no part in the
            // follow-up.
            bool use_color = AeQ4qq3x(aeCore.g[829]);
            bool use_columns = AeQ4qq3x(aeCore.g[830]);

            // A 50 ms await happens before any file work starts.
            await Task.Delay(50);
            try
            {
                // The pre-save check on the target path and the save itself share one try. An
                // exception in either returns "!Error " with aeCore.g[831] and the message, and
                // the follow-up is skipped.
                if (aeCore.Ae6kZw4q(save_file_name)) { aeCore.AekzWZ(save_file_name); }
                await AejV9w9q.Aej4gwy(save_file_name, use_color, use_columns, cts);
            }
            catch (Exception e)
            {
                return "!Error " + aeCore.g[831] + e.Message;
            }

            //link file
            var name_comment_result = Aex0yKK(aeCore.g[565]);
            // The follow-up is chosen in priority order. A non-empty address runs the record
            // update. Otherwise the name setting decides: aeCore.g[835] sends email, aeCore.g[834]
            // does nothing, and any other value is treated as a location whose comment is edited.
            var address = Aex0yKK(aeCore.g[832]);
            var e_mail_list = AeQybZ(aeCore.g[833]);
            // An empty name setting is resolved from the recipient list: no list means
            // aeCore.g[834] (no follow-up), while a list means aeCore.g[835] (send email).
            if (String.IsNullOrEmpty(name_comment_result))
            {
                if (String.IsNullOrEmpty(e_mail_list)) { name_comment_result = aeCore.g[834]; }
                else { name_comment_result = aeCore.g[835]; }
            }
            if (!String.IsNullOrEmpty(address)) { // Update record
                // Recipients come from the comma-separated list. Each entry is trimmed and kept
                // only if it contains '@', so a bare name or a blank entry between two commas is
                // dropped.
                var to_list = e_mail_list.Split(',');
                string url_or_email_address = null;
                // When this option is on, the link passed on starts as the address itself. It is
                // replaced by aeCore.Ae0xK3qY of the lookup result if Ae0qX6vX.AeQJgg returns
                // anything for the address plus aeCore.g[22].
                if (AeQ4qq3x(aeCore.g[836]))
                {
                    url_or_email_address = address;
                    var me_str_task = Ae0qX6vX.AeQJgg(address + aeCore.g[22]);
                    if (!String.IsNullOrEmpty(me_str_task)) { url_or_email_address = aeCore.Ae0xK3qY(me_str_task); }
                }
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }
                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                // Every subject line is followed by a newline, so the joined subject ends with
                // one; two lines "A" and "B" give "A\nB\n" using the platform newline.
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = AeQ4qq3x(aeCore.g[839]);
                // When AeK5jbk is set, nothing is fetched or updated. The recipient list, one per
                // line after aeCore.g[840], is only reported through AeJb2qz, and err stays null.
                if (AeK5jbk)
                {
                    var se = new StringBuilder();
                    se.Append(aeCore.g[840]);
                    foreach (string s in to_send_list)
                    {
                        se.Append(Environment.NewLine).Append(s);
                    }
                    Ae3v9zjZ.AeJb2qz(aeCore.g[841] + se.ToString());
                }
                else
                {
                    // Cancellation is checked before any network call and returns aeCore.g[48]
                    // directly instead of setting err.
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }

                    // Update table
                    Ae3v9zjZ.AeJb2qz(aeCore.g[842]);
                    if (String.IsNullOrEmpty(address)) { err = aeCore.g[843]; }
                    else
                    {
                        // The fetch result is checked in this order: cancellation after the fetch
                        // wins, then an empty result becomes an error naming the address. Only
                        // otherwise does Ae7qq9k process the table. Of its results, only strings
                        // starting with '!' become err.
                        string html_table = await Ae0qX6vX.AeBW5k(address, false, cts);
                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(err)) { err = aeCore.g[48]; }
                        else if (String.IsNullOrEmpty(html_table)) { err = aeCore.g[844] + address; }
                        else
                        {
                            var result_task = await Ae7qq9k((string)html_table, address, to_send_list, url_or_email_address, to_message, to_subject, save_file_name, to_comments, cts);
                            if (result_task != null && result_task.StartsWith('!')) { err = result_task; }
                        }
                    }
                }
            }
            else if (name_comment_result == aeCore.g[835])
            { // Send e-mail
                // Unlike the other two follow-ups, this branch reads the comments option as text
                // through Aex0yKK. That value is compared with "true" below to force the cc
                // setting.
                var to_list = e_mail_list.Split(',');
                bool use_address = AeQ4qq3x(aeCore.g[836]);
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }
                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = Aex0yKK(aeCore.g[839]);
                // With no recipient left after filtering, the email branch does nothing and err
                // stays null.
                if (to_send_list.Count > 0)
                {
                    // We need to send email
                    var email_engine = Ae3v9zjZ.AeX1ykQ(aeCore.g[845]);
                    var email_address = Ae3v9zjZ.AeX1ykQ(aeCore.g[846]);
                    var email_password = Ae3v9zjZ.AeX1ykQ(aeCore.g[847]);
                    var email_for = Ae3v9zjZ.AeX1ykQ(aeCore.g[848]);
                    var email_subject = Ae3v9zjZ.AeX1ykQ(aeCore.g[849]);
                    var email_host = Ae3v9zjZ.AeX1ykQ(aeCore.g[850]);
                    var email_display_name = Ae3v9zjZ.AeX1ykQ(aeCore.g[851]);

                    var email_cc_check_default = Ae3v9zjZ.AeX1ykQ(aeCore.g[852]);
                    // Only the exact lowercase text "true" overrides the stored cc default.
                    if (to_comments == "true") { email_cc_check_default = "true"; }
                    var email_object = Ae3v9zjZ.AeX1ykQ(aeCore.g[853]);
                    var email_port_portAndDisplayNameDefault = Ae3v9zjZ.AeX1ykQ(aeCore.g[854]);
                    var email_port_port = Ae3v9zjZ.AeX1ykQ(aeCore.g[855]);
                    var email_port_port_not_default = Ae3v9zjZ.AeX1ykQ(aeCore.g[856]);
                    // Port choice works as follows. If the email object setting is "true", the
                    // first non-empty of the combined default and the plain port setting overrides
                    // the explicit port, and otherwise the explicit port stays, even if empty. In
                    // every other case an empty explicit port falls back to aeCore.g[857].
                    if (String.IsNullOrEmpty(email_object))
                    {
                        if (String.IsNullOrEmpty(email_port_port_not_default)) { email_port_port_not_default = aeCore.g[857]; }
                    }
                    else
                    {
                        if (email_object == "true")
                        {
                            if (!String.IsNullOrEmpty(email_port_portAndDisplayNameDefault)) { email_port_port_not_default = email_port_portAndDisplayNameDefault; }
                            else if (!String.IsNullOrEmpty(email_port_port)) { email_port_port_not_default = email_port_port; }
                        }
                        else { if (String.IsNullOrEmpty(email_port_port_not_default)) { email_port_port_not_default = aeCore.g[857]; } }
                    }
                    int email_port = 587;
                    // TryParse sets 0 when it fails, so the port is reset to 587; an empty or
                    // non-numeric value ends up as 587, while "465" parses to 465.
                    if (!int.TryParse(email_port_port_not_default, out email_port)) { email_port = 587; }
                    var email_file_name = Ae3v9zjZ.AeX1ykQ(aeCore.g[858]);
                    var email_global_from_address = Ae3v9zjZ.AeX1ykQ(aeCore.g[859]);
                    // The engine setting must be exactly "true"; any other value only posts
                    // aeCore.g[861] through AeJb2qz and leaves err null.
                    if (email_engine == "true")
                    {
                        // e-mail has been requested and is active, now check the basics for settings are complete
                        if (String.IsNullOrEmpty(email_address)) { return "!Error " + aeCore.g[860]; }

                        // Here AeK5jbk returns the recipient list as an "!Error " string, whereas
                        // the other two branches only report it and return success.
                        if (AeK5jbk)
                        {
                            var se = new StringBuilder();
                            se.Append(aeCore.g[840]);
                            foreach (string s in to_send_list)
                            {
                                se.Append(Environment.NewLine).Append(s);
                            }
                            return "!Error " + se.ToString();
                        }

                        // Send email based on email engine selection
                        using var email_message = new System.Net.Mail.MailMessage();
                        // AeBYB performs the send with the saved file path and resolved port, and
                        // whatever it returns becomes err.
                        err = await AeBYB(email_for, email_address, to_message, to_subject, email_cc_check_default, email_password, to_send_list, use_address, save_file_name, email_file_name, email_port, email_subject, email_host, email_display_name, cts);

                    }

                    else { Ae3v9zjZ.AeJb2qz(aeCore.g[861]); }

                }

            }

            else if (name_comment_result != aeCore.g[834])
            {   //Edit comment
                // This branch mirrors the record update, but the location is the name setting's
                // value. It uses AeQw7vW instead of Ae0qX6vX for lookup and fetch, and AeBYY
                // instead of Ae7qq9k for processing.
                var to_list = e_mail_list.Split(',');
                string url_or_email_address = null;
                if (AeQ4qq3x(aeCore.g[836]))
                {
                    url_or_email_address = name_comment_result;
                    var me_str_task = AeQw7vW.AeQJgg(name_comment_result + aeCore.g[22]);
                    if (!String.IsNullOrEmpty(me_str_task)) { url_or_email_address = aeCore.Ae0xK3qY(me_str_task); }
                }
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }
                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = AeQ4qq3x(aeCore.g[839]);

                if (AeK5jbk)
                {
                    var be = new StringBuilder();
                    be.Append(aeCore.g[840]);
                    foreach (string s in to_send_list)
                    {
                        be.Append(Environment.NewLine).Append(s);
                    }
                    Ae3v9zjZ.AeJb2qz(aeCore.g[841] + be.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }

                    // Edit comment
                    Ae3v9zjZ.AeJb2qz(aeCore.g[842]);
                    if (String.IsNullOrEmpty(name_comment_result)) { err = aeCore.g[862] ; }
                    else
                    {
                        // The same check order as the record update applies. The empty-result
                        // message puts aeCore.AekvV7k between its text and the location.
                        string html_table = await AeQw7vW.AeBW5k(name_comment_result, false, cts);
                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(err))  { err = aeCore.g[48]; }
                        else if (String.IsNullOrEmpty(html_table)) { err = aeCore.g[863] + aeCore.AekvV7k + name_comment_result; }
                        else
                        {
                            var result_task = await AeBYY((string) html_table, name_comment_result, to_send_list, url_or_email_address, to_message, to_subject, save_file_name, to_comments, cts);
                            if (result_task != null && result_task.StartsWith('!')) { err = result_task; }
                        }
                    }
                }
            }

            if (String.IsNullOrEmpty(err)) { _ = aeCore.g[106]; }
            // Null or empty err means the save and any follow-up succeeded; callers can tell
            // errors by a leading '!'.
            return err;
        }

        /// <summary>
        /// Same flow as Ae8qYX2z, but it saves through AejV9w9q.Ae3q6gwB and keeps the source
        /// file's extension. That save returns its own error string, and no color or column flags
        /// are used. The folder, naming, length and follow-up rules are otherwise the same, so
        /// changes to one method usually need repeating in the other.
        /// </summary>
        private async Task<string> AeQVXK(string p, System.Threading.CancellationTokenSource cts)
        {
            //get the filename and folder path
            string full_path = AejJzX;
            if (AejV9w9q.AeV4z2xJ == AeXGb0w.Ae2xBzy.GoogleSheets) { full_path = Path.Combine(aeCore.Ae5q9x8zy, AejV9w9q.AevZxq + aeCore.g[816]);  }
            if (String.IsNullOrEmpty(full_path) || !full_path.Contains('.') || full_path.EndsWith('.')) { return aeCore.g[817]; }

            //this can be a folder or the same as the file name
            string file_folder = Aex0yKK(aeCore.g[818]);
            if (file_folder == aeCore.g[819])
            {
                if (AejJzX.Contains('/')) { file_folder = AejJzX.Substring(0, AejJzX.LastIndexOf('/') + 1); }
                else if (AejJzX.Contains('\\')) { file_folder = AejJzX.Substring(0, AejJzX.LastIndexOf('\\') + 1); }
            }
            else if (file_folder == aeCore.g[820])
            {
                file_folder = Ae3v9zjZ.AeX1ykQ(aeCore.g[821]);
            }
            if (String.IsNullOrEmpty(file_folder)) { file_folder = aeCore.Ae5q9x8zy; }
            if (file_folder.StartsWith(aeCore.g[822]))
            {
                return aeCore.g[823] + file_folder;
            }
            if (!Directory.Exists(file_folder)) { return aeCore.g[824] + file_folder; }

            var max_save_length = 213 - file_folder.Length;
            string dt = "-" + DateTime.Today.ToString("yyyy-MM-dd");
            string file_new_name = Aex0yKK(aeCore.g[778]);
            string file_name = Path.GetFileName(full_path);
            if (!file_name.Contains('.')) { return aeCore.g[817]; }
            // The extension runs from the last dot and includes it, so "data.csv" gives ".csv".
            string file_extension = file_name.Substring(file_name.LastIndexOf('.'));
            if (file_new_name == aeCore.g[819]) { file_new_name = file_name.Substring(0, file_name.LastIndexOf('.')) + dt; }
            else
            {
                if (String.IsNullOrEmpty(file_new_name)) { file_new_name = file_name.Substring(0, file_name.LastIndexOf('.')) + dt; }
                // The configured name is lowercased only for the search. It is cut at the first
                // occurrence of the extension anywhere, so "Report.xlsx-old" with ".xlsx" becomes
                // "Report". A match at position 0 is not cut, which keeps a name from becoming
                // empty.
                var i = file_new_name.ToLower().IndexOf(file_extension);
                if (i > 0) { file_new_name = file_new_name.Substring(0, i); }
                if (AeQ4qq3x(aeCore.g[825]))
                {
                    string date_string = Aex0yKK(aeCore.g[826]);
                    if (String.IsNullOrEmpty(date_string)) { date_string = "yyyy-MM-dd"; }
                    dt = "-" + DateTime.Today.ToString(date_string);
                    if (file_new_name.Length > (max_save_length - dt.Length)) { file_new_name = file_new_name.Substring(0, max_save_length - dt.Length); }
                    file_new_name = file_new_name + dt;
                }
            }
            //this modifies the file name to conform the filesystem rules.
            file_new_name = file_new_name.Replace('\'', ' ').Replace('$', ' ').Replace(':', ' ').Replace(';', ' ').Replace(',', ' ').Replace('/', ' ').Replace('\\', ' ').Replace('[', ' ').Replace(']', ' ').Replace('!', ' ').Trim();
            // The source extension is reused here, so the saved file has the same type suffix as
            // the input.
            var save_file_name = Path.Combine(file_folder, file_new_name + file_extension);
            if (save_file_name.Length > 218) { return aeCore.g[828]; }

            await Task.Delay(50);
            // err is assigned from the save result, and a non-empty result returns at once. It is
            // therefore null or empty whenever the follow-up starts.
            string err;
            try
            {
                if (aeCore.Ae6kZw4q(save_file_name)) { aeCore.AekzWZ(save_file_name); }
                err = await AejV9w9q.Ae3q6gwB(save_file_name, cts);
                if (!String.IsNullOrEmpty(err)) { return err; }
            }
            catch (Exception e)
            {
                return "!Error " + aeCore.g[831] + e.Message;
            }
            //link file

            var name_comment_result = Aex0yKK(aeCore.g[565]);
            var address = Aex0yKK(aeCore.g[832]);
            var e_mail_list = AeQybZ(aeCore.g[833]);
            if (String.IsNullOrEmpty(name_comment_result))
            {
                if (String.IsNullOrEmpty(e_mail_list)) { name_comment_result = aeCore.g[834]; }
                else { name_comment_result = aeCore.g[835]; }
            }
            // The follow-up selection, recipient filtering, port resolution and AeK5jbk handling
            // below behave as in Ae8qYX2z.
            if (!String.IsNullOrEmpty(address))
            {  // Update record
                var to_list = e_mail_list.Split(',');
                string url_or_email_address = null;
                if (AeQ4qq3x(aeCore.g[836]))
                {
                    url_or_email_address = address;
                    var me_str_task = Ae0qX6vX.AeQJgg(address + aeCore.g[22]);
                    if (!String.IsNullOrEmpty(me_str_task)) { url_or_email_address = aeCore.Ae0xK3qY(me_str_task); }
                }
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }
                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = AeQ4qq3x(aeCore.g[839]);
                if (AeK5jbk)
                {
                    var sb = new StringBuilder();
                    sb.Append(aeCore.g[840]);
                    foreach (string s in to_send_list)
                    {
                        sb.Append(Environment.NewLine).Append(s);
                    }
                    Ae3v9zjZ.AeJb2qz(aeCore.g[841] + sb.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    // Update record
                    Ae3v9zjZ.AeJb2qz(aeCore.g[842]);
                    if (String.IsNullOrEmpty(address)) { err = aeCore.g[843]; }
                    else
                    {
                        var html_table = await Ae0qX6vX.AeBW5k(address, false, cts);
                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(err)) { err = aeCore.g[48]; }
                        else if (String.IsNullOrEmpty((string)html_table)) { err = $"{aeCore.g[844]}{address}"; }
                        else 
                        {
                            var result_task = await Ae7qq9k((string) html_table, address, to_send_list, url_or_email_address, to_message, to_subject, save_file_name, to_comments, cts);
                            if (result_task != null && result_task.StartsWith('!')) { err = result_task; }
                        }
                    }
                }
            }
            else if (name_comment_result == aeCore.g[835])
            { // Send e-mail
                var to_list = e_mail_list.Split(',');
                bool use_address = AeQ4qq3x(aeCore.g[836]);
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }


                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = Aex0yKK(aeCore.g[839]);
                if (to_send_list.Count > 0)
                {
                    // We need to send email
                    var email_engine = Ae3v9zjZ.AeX1ykQ(aeCore.g[845]);
                    var email_address = Ae3v9zjZ.AeX1ykQ(aeCore.g[846]);
                    var email_password = Ae3v9zjZ.AeX1ykQ(aeCore.g[847]);
                    var email_for = Ae3v9zjZ.AeX1ykQ(aeCore.g[848]);
                    var email_subject = Ae3v9zjZ.AeX1ykQ(aeCore.g[849]);
                    var email_host = Ae3v9zjZ.AeX1ykQ(aeCore.g[850]);
                    var email_display_name = Ae3v9zjZ.AeX1ykQ(aeCore.g[851]);
                    var email_cc_check_default = Ae3v9zjZ.AeX1ykQ(aeCore.g[852]);
                    if (to_comments == "true") { email_cc_check_default = "true"; }
                    var email_object = Ae3v9zjZ.AeX1ykQ(aeCore.g[853]);
                    var email_port_portAndDisplayNameDefault = Ae3v9zjZ.AeX1ykQ(aeCore.g[854]);
                    var email_port_port = Ae3v9zjZ.AeX1ykQ(aeCore.g[855]);
                    var email_port_port_not_default = Ae3v9zjZ.AeX1ykQ(aeCore.g[856]);
                    if (String.IsNullOrEmpty(email_object))
                    {
                        if (String.IsNullOrEmpty(email_port_port_not_default)) { email_port_port_not_default = aeCore.g[857]; }
                    }
                    else
                    {
                        if (email_object == "true")
                        {
                            if (!String.IsNullOrEmpty(email_port_portAndDisplayNameDefault)) { email_port_port_not_default = email_port_portAndDisplayNameDefault; }
                            else if (!String.IsNullOrEmpty(email_port_port)) { email_port_port_not_default = email_port_port; }
                        }
                        else { if (String.IsNullOrEmpty(email_port_port_not_default)) { email_port_port_not_default = aeCore.g[857]; } }
                    }
                    int email_port = 587;
                    if (!int.TryParse(email_port_port_not_default, out email_port)) { email_port = 587; }
                    var email_file_name = Ae3v9zjZ.AeX1ykQ(aeCore.g[858]);
                    var email_global_from_address = Ae3v9zjZ.AeX1ykQ(aeCore.g[859]);
                    if (email_engine == "true")
                    {
                        // e-mail has been requested and is active, now check the basics for settings are complete
                        if (String.IsNullOrEmpty(email_address)) { return "!Error " + aeCore.g[860]; }

                        if (AeK5jbk)
                        {
                            var sb = new StringBuilder();
                            sb.Append(aeCore.g[840]);
                            foreach (string s in to_send_list)
                            {
                                sb.Append(Environment.NewLine).Append(s);
                            }
                            return "!Error " + sb.ToString(); 
                        }

                        // Send email based on email engine selection
                        using var email_message = new System.Net.Mail.MailMessage();
                        err = await AeBYB(email_for, email_address, to_message, to_subject, email_cc_check_default, email_password, to_send_list, use_address, save_file_name, email_file_name, email_port, email_subject, email_host, email_display_name, cts);


                    }

                    else { Ae3v9zjZ.AeJb2qz(aeCore.g[861]); }

                }

            }
            else if (name_comment_result != aeCore.g[834])
            {   //Edit comment
                var to_list = e_mail_list.Split(',');
                string url_or_email_address = null;
                if (AeQ4qq3x(aeCore.g[836]))
                {
                    url_or_email_address = name_comment_result;
                    var me_str_task = AeQw7vW.AeQJgg(name_comment_result + aeCore.g[22]);
                    if (!String.IsNullOrEmpty(me_str_task)) { url_or_email_address = aeCore.Ae0xK3qY(me_str_task); }
                }
                var to_send_list = new List<string>();
                foreach (var s in to_list)
                {
                    if (!String.IsNullOrEmpty(s.Trim()) && s.Contains('@')) { to_send_list.Add(s.Trim()); }
                }
                var to_message = Aex0yKK(aeCore.g[837]);
                var to_subject_list = Aeqv5vY(aeCore.g[838]);
                var to_subject = string.Empty;
                foreach (string sl in to_subject_list) { to_subject += sl + Environment.NewLine; }
                var to_comments = AeQ4qq3x(aeCore.g[839]);

                if (AeK5jbk)
                {
                    var sb = new StringBuilder();
                    sb.Append(aeCore.g[840]);
                    foreach (string s in to_send_list)
                    {
                        sb.Append(Environment.NewLine).Append(s);
                    }
                    Ae3v9zjZ.AeJb2qz(aeCore.g[841] + sb.ToString());
                }
                else
                {
                    if (cts.IsCancellationRequested) { return aeCore.g[48]; }
                    // Edit comment
                    Ae3v9zjZ.AeJb2qz(aeCore.g[842]);
                    if (String.IsNullOrEmpty(name_comment_result)) { err = aeCore.g[862]; }

                    else
                    {
                        var html_table = await AeQw7vW.AeBW5k(name_comment_result, false, cts);
                        if (cts.IsCancellationRequested && String.IsNullOrEmpty(err)) { err = aeCore.g[48]; }
                        else if (String.IsNullOrEmpty((string)html_table)) { err = aeCore.g[863] + aeCore.AekvV7k + name_comment_result; }
                        else
                        {
                            var result_task = await AeBYY((string) html_table, name_comment_result, to_send_list, url_or_email_address, to_message, to_subject, save_file_name, to_comments, cts);
                            if (result_task != null && result_task.StartsWith('!')) { err = result_task; }
                        }
                    }
                }
            }

            if (String.IsNullOrEmpty(err)) { _ = aeCore.g[106]; }
            return err;
        }

        /// <summary>
        /// Regroups the stored current table around one column, using the output style named in the
        /// settings, and stores the result back under the same key. It returns null when there is
        /// nothing to do or the regrouping worked. Otherwise it returns the column error or the
        /// regrouped table's AeVyvb text.
        /// </summary>
        private async Task<string> Ae1xx3ww(string p, System.Threading.CancellationTokenSource cts)
        {
            //get values from the first row in table for headers
            if (!Ae3kJ6vk.ContainsKey("ᴁ Current Table")) { Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this)); }
            aeTable tbl = Ae3kJ6vk["ᴁ Current Table"];
            // A table whose AekJbq is 0 ends the step with null, which counts as success.
            if (tbl.AekJbq == 0) { return null; }
            string err = null;
            var header = tbl.AeJVy7y;
            _ = tbl.AexJGg;
            var has_headers = AeQ4qq3x(aeCore.g[619]);
            var field_comments = AeQ4qq3x(aeCore.g[715]);
            var field_color = AeQ4qq3x(aeCore.g[864]);
            var field_width = AeQ4qq3x(aeCore.g[865]);
            var style_type = Aex0yKK(aeCore.g[783]);
            var style_columns = AeQybZ(aeCore.g[786]);
            var style_delimiter = Aex0yKK(aeCore.g[717]);
            // The delimiter setting aeCore.g[718] means the actual value comes from a second
            // setting. That value then goes through the same named-option mapping, which
            // recognizes names for space, comma, tab, newline and two values from aeCore.g. Any
            // unmatched text is used as the delimiter as it stands.
            if (style_delimiter.Equals(aeCore.g[718], StringComparison.OrdinalIgnoreCase)) { style_delimiter = Aex0yKK(aeCore.g[787]); }
            if (style_delimiter.Equals(aeCore.g[721], StringComparison.OrdinalIgnoreCase)) { style_delimiter = char.ToString(' '); }
            else if (style_delimiter.Equals(aeCore.g[722], StringComparison.OrdinalIgnoreCase)) { style_delimiter = char.ToString(','); }
            else if (style_delimiter.Equals(aeCore.g[723], StringComparison.OrdinalIgnoreCase)) { style_delimiter = "\t"; }
            else if (style_delimiter.Equals(aeCore.g[724], StringComparison.OrdinalIgnoreCase)) { style_delimiter = aeCore.g[725]; }
            else if (style_delimiter.Equals(aeCore.g[726], StringComparison.OrdinalIgnoreCase)) { style_delimiter = "\n"; }
            else if (style_delimiter.Equals(aeCore.g[727], StringComparison.OrdinalIgnoreCase)) { style_delimiter = aeCore.g[728]; }


            //get the business unit name from the table. Use headervalue in header row.
            var business_unit_header_column = -1;
            var max_header_length = header.Count;

            // With the headers flag on, the column comes from the text setting aeCore.g[574]
            // converted by aeCore.AeJgjW. A result of -1, or one at or past the header count,
            // returns aeCore.g[648] with the text appended.
            if (has_headers)
            {
                //we need to find the column number based on it's string
                var column_number_as_string = Aex0yKK(aeCore.g[574]);
                business_unit_header_column = aeCore.AeJgjW(column_number_as_string);
                if (business_unit_header_column == -1 || business_unit_header_column >= max_header_length)
                {
                    return aeCore.g[648] + aeCore.AekvV7k + column_number_as_string;
                }
            }
            else
            {
                //let's get the header name from the column number
                var col_header_as_string = Aex0yKK(aeCore.g[573]);
                // Without the headers flag, the column is found by comparing the setting with each
                // header case-insensitively. The first match wins, and no match returns the same
                // error as above.
                for (int i = 0, len = max_header_length; i < len; i++)
                {
                    if (col_header_as_string.ToLower() == header[i].ToLower())
                    {
                        business_unit_header_column = i;
                        break;
                    }
                }
                if (business_unit_header_column == -1)
                {
                    return aeCore.g[648] + aeCore.AekvV7k + col_header_as_string;
                }
            }

            // Print columns are parsed from a comma list, and entries that do not parse are
            // skipped; "1,x,3" gives [1, 3]. Only the aeCore.g[795] style uses them.
            var print_columns = new List<int>();
            if (!String.IsNullOrEmpty(style_columns))
            {
                var col_array = style_columns.Split(',');
                foreach (var c in col_array) { int d = 0; if (int.TryParse(c, out d)) { print_columns.Add(d); } }
            }

            // The style selects one of three AeQGKz overloads. aeCore.g[717] passes the delimiter
            // and the comment, color and width flags, aeCore.g[795] adds the print columns, and
            // aeCore.g[866] passes only the comment flag. Any other style leaves the table
            // untouched and returns null.
            if (style_type.Equals(aeCore.g[717], StringComparison.Ordinal))
            {

                var tblClone = await tbl.AeQGKz(business_unit_header_column, style_delimiter, field_comments, field_color, field_width, cts);
                // An empty AeVyvb on the returned clone marks success, and only then does the
                // clone replace the stored table. Otherwise the original stays stored and AeVyvb
                // is returned.
                if (String.IsNullOrEmpty(tblClone.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = tblClone;
                }
                else
                {
                    return tblClone.AeVyvb;
                }

            }
            else if (style_type.Equals(aeCore.g[795], StringComparison.Ordinal))
            {
                var tblClone = await tbl.AeQGKz(business_unit_header_column, style_delimiter, print_columns, field_comments, field_color, field_width, cts);
                if (String.IsNullOrEmpty(tblClone.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = tblClone;
                }
                else
                {
                    return tblClone.AeVyvb;
                }
            }
            else if (style_type.Equals(aeCore.g[866], StringComparison.Ordinal))
            {
                var tblClone = await tbl.AeQGKz(business_unit_header_column, field_comments, cts);
                if (String.IsNullOrEmpty(tblClone.AeVyvb))
                {
                    Ae3kJ6vk["ᴁ Current Table"] = tblClone;
                }
                else
                {
                    return tblClone.AeVyvb;
                }
            }
            return err;

        }
    }
}
