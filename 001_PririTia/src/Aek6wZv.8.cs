using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia {
    public partial class Aek6wZv: INotifyPropertyChanged {
        /// <summary>
        /// Saves the workbook through AejbWx.AeXz5gw into a date-stamped file, then sends it by one
        /// of three routes: a connection name, SMTP, or an account named by the email action. Null
        /// means the run finished. Any other value is message text, and failures from the export or
        /// the send start with "!Error" or "!".
        /// </summary>
        private async Task<string> Ae7q0w7zb(string p, CancellationTokenSource cts) {
            string defaultErrorMsg = null; string sourcePath= Aej4jG9z;
            // A Google Sheets source has no local path of its own, so the path is built under
            // raldaDex.AeQx6bb from AejbWx.AeVqw1v plus the g[824] suffix.
            if (AejbWx.Ae8vQWb==AeKqzz.Ae3x5y5j0k.GoogleSheets) { sourcePath = Path.Combine(raldaDex.AeQx6bb, AejbWx.AeVqw1v+raldaDex.g[824]); }
            // The name is cut at its last dot further down, so the path must hold a dot that is
            // not its final character.
            if (string.IsNullOrEmpty(sourcePath) || !sourcePath.Contains('.') || sourcePath.EndsWith('.')) { return raldaDex.g[825]; }
            string exportFolder= Aex5w1b7y(raldaDex.g[826]);
            // The folder keeps its trailing separator. Forward slashes are checked first, so a
            // path using '/' is split there even if it also contains '\'.
            if (exportFolder==raldaDex.g[827]) { if (Aej4jG9z.Contains('/')) { exportFolder= Aej4jG9z.Substring(0,Aej4jG9z.LastIndexOf('/')+ 1); }
                else if (Aej4jG9z.Contains('\\')) { exportFolder= Aej4jG9z.Substring(0,Aej4jG9z.LastIndexOf('\\')+ 1); }
            } else if (exportFolder==raldaDex.g[828]) { exportFolder= Ae1v5qyK.AexW9bK(raldaDex.g[829]); } if (string.IsNullOrEmpty(exportFolder) ){ exportFolder= raldaDex.AeQx6bb; }
            if (exportFolder.StartsWith(raldaDex.g[830])) { return raldaDex.g[831]+ exportFolder; }
            if (!Directory.Exists(exportFolder)) { return raldaDex.g[832]+ exportFolder; }
            // Room left for the name before the export extension, e.g. a folder of 40 characters
            // leaves 173. The 218 check below covers the rest of the path.
            int maxNameLength =213- exportFolder.Length;
            string exportName= Aex5w1b7y(raldaDex.g[786]);
            // The default suffix is a dash plus a ten-character date, 11 characters in all.
            string extraStr = '-' + DateTime.Today.ToString("yyyy-MM-dd");
            string fileName = Path.GetFileName(sourcePath); string fileNameExtensionVal = Path.GetExtension(sourcePath);
            if (!fileName.Contains('.')) { return raldaDex.g[825]; }
            // With the g[827] name setting, the file name comes from the source with the default
            // suffix and is not truncated.
            if (exportName == raldaDex.g[827]) { exportName= fileName.Substring(0,fileName.LastIndexOf('.'))+ extraStr; }
            else { if (string.IsNullOrEmpty(exportName)) { exportName= fileName.Substring(0,fileName.LastIndexOf('.'))+ extraStr; }
                // Drops a typed extension so the name does not carry the source extension ahead of
                // the g[835] one. The cut is made at the first occurrence of that extension.
                if (exportName.EndsWith(fileNameExtensionVal)) { exportName= exportName.Substring(0,exportName.IndexOf(fileNameExtensionVal)); }
                if (Ae3qq6vg(raldaDex.g[833])) { string dateFormatV2= Aex5w1b7y(raldaDex.g[834]); if (string.IsNullOrEmpty(dateFormatV2)) { dateFormatV2= "yyyy-MM-dd"; }
                    // Truncation reserves room for the suffix, e.g. a limit of 173 and an
                    // 11-character suffix cut the base to 162.
                    extraStr = '-' + DateTime.Today.ToString(dateFormatV2); if (exportName.Length >maxNameLength - extraStr.Length) { exportName= exportName.Substring(0,maxNameLength - extraStr.Length); }
                    exportName+= extraStr;
                }
            }
            // Separators and these punctuation marks become spaces. Each replacement keeps the
            // length, and only the trim can shorten the name afterwards.
            exportName= exportName.Replace('\'',' ').Replace('$',' ').Replace(':',' ').Replace(';',' ').Replace(',',' ').Replace('/',' ').Replace('\\',' ')
                .Replace('[',' ').Replace(']',' ').Replace('!',' ').Trim(); string exportPath = Path.Combine(exportFolder,exportName+raldaDex.g[835]);
            // Checked on the full combined path, after any separator Path.Combine adds.
            if (exportPath.Length>218) { return raldaDex.g[836]; }
            bool firstExportOption = Ae3qq6vg(raldaDex.g[837]); bool secondExportOption = Ae3qq6vg(raldaDex.g[838]); await Task.Delay(50);
            // An existing file at the target path goes through raldaDex.Aekjq5b before the export.
            // Exceptions from either call come back as "!Error" text, and no email is attempted.
            try { if (raldaDex.Ae0kJ7qY(exportPath)) { raldaDex.Aekjq5b(exportPath); }
                await AejbWx.AeXz5gw(exportPath, firstExportOption, secondExportOption, cts);
            } catch (Exception ex) { return "!Error "+raldaDex.g[839]+ex?.Message; }
            string emailActionVal = Aex5w1b7y(raldaDex.g[569]); string connectionName= Aex5w1b7y(raldaDex.g[840]);
            string recipientsVal =Ae1qwXB(raldaDex.g[841]);
            // With no action set, the action follows the recipients: g[842] when there are none,
            // otherwise g[843], which routes to SMTP.
            if (string.IsNullOrEmpty(emailActionVal)) { emailActionVal = string.IsNullOrEmpty(recipientsVal) ?raldaDex.g[842]:raldaDex.g[843]; }
            // A connection name takes precedence over every email action value.
            if (!string.IsNullOrEmpty(connectionName)) {
                string[] recipientParts = recipientsVal.Split(',');
                string replyToVal = null;
                // Reply-to defaults to the connection name. A value stored under the name plus
                // g[22] overrides it after passing through raldaDex.AeXv0xk.
                if (Ae3qq6vg(raldaDex.g[844])) { replyToVal = connectionName; string storedReplyTo=AeQkq5j.Aeq0x1vw(connectionName+raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(storedReplyTo)) { replyToVal= raldaDex.AeXv0xk(storedReplyTo); }
                }
                // Only trimmed, non-empty entries containing '@' are kept. Others are dropped
                // without notice, and duplicates stay.
                List<string> recipientList = new(); foreach (var emailTo in recipientParts) { if (!string.IsNullOrEmpty(emailTo.Trim()) && emailTo.Contains('@')) { recipientList.Add(emailTo.Trim()); } }
                string subject= Aex5w1b7y(raldaDex.g[845]);
                List<string>asParagraphsV= Aeq0b6jw(raldaDex.g[846]);
                // Every paragraph, including the last, ends with a newline. An empty list gives an
                // empty body.
                string bodyStrL=string.Empty; foreach (var sL2 in asParagraphsV){ bodyStrL+= sL2+ Environment.NewLine; }
                bool attachFile = Ae3qq6vg(raldaDex.g[847]);
                // With Ae7k9kZv set, the recipients are only shown and null is returned. The file
                // has already been written by then.
                if (Ae7k9kZv) { System.Text.StringBuilder testMessage= new(); testMessage.Append(raldaDex.g[848]);
                    foreach (var s in recipientList) { testMessage.Append(Environment.NewLine+ s); }
                    Ae1v5qyK.Ae4jy5qj(raldaDex.g[849]+ testMessage.ToString());
                    return defaultErrorMsg;
                }
                // Cancellation is checked only here, after the export, so a cancelled run still
                // leaves the file on disk.
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; } Ae1v5qyK.Ae4jy5qj(raldaDex.g[850]);
                if (string.IsNullOrEmpty(connectionName)) { defaultErrorMsg = raldaDex.g[851]; }
                else { string connectionToken= await AeQkq5j.Ae5yz0g(connectionName,false,cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(defaultErrorMsg)) { defaultErrorMsg = raldaDex.g[48]; }
                    else if (string.IsNullOrEmpty(connectionToken)) { defaultErrorMsg = raldaDex.g[852]+ connectionName; } else { string sendResult= await Ae3qQ6y(connectionToken,connectionName,recipientList,replyToVal,subject,bodyStrL,exportPath,attachFile, cts);
                        // Only results starting with "!" count as failures. Any other text, or
                        // null, leaves the return value null.
                        if (sendResult != null && sendResult.StartsWith("!")) { defaultErrorMsg = sendResult; }
                    }
                }
            }
            else if (emailActionVal == raldaDex.g[843]) {
                string[] recipientParts = recipientsVal.Split(','); bool replyToFlag = Ae3qq6vg(raldaDex.g[844]); List<string> recipientList = new();
                foreach (var to in recipientParts) { if (!string.IsNullOrEmpty(to.Trim()) && to.Contains('@')) { recipientList.Add(to.Trim()); } }
                string subject = Aex5w1b7y(raldaDex.g[845]); var asParagraphsL = Aeq0b6jw(raldaDex.g[846]);
                string bodyStr = string.Empty; foreach (var sL in asParagraphsL) { bodyStr += sL + Environment.NewLine; }
                // Key g[847] means "attach" in the other routes. Here it is read as text, and only
                // the exact value "true" forces SSL on.
                string sslFlag = Aex5w1b7y(raldaDex.g[847]);
                // With no valid recipient, the SMTP route sends nothing and the method returns
                // null.
                if (recipientList.Count > 0) {
                    string smtpEnabled = Ae1v5qyK.AexW9bK(raldaDex.g[853]);
                    string emailFrom = Ae1v5qyK.AexW9bK(raldaDex.g[854]); string emailFromName= Ae1v5qyK.AexW9bK(raldaDex.g[855]);
                    string emailUsername = Ae1v5qyK.AexW9bK(raldaDex.g[856]); string emailPassword = Ae1v5qyK.AexW9bK(raldaDex.g[857]);
                    string emailTo= Ae1v5qyK.AexW9bK(raldaDex.g[858]); string emailReplyTo= Ae1v5qyK.AexW9bK(raldaDex.g[859]);
                    string emailSsl= Ae1v5qyK.AexW9bK(raldaDex.g[860]);
                    if (sslFlag == "true") { emailSsl = "true"; } string emailTlsMode= Ae1v5qyK.AexW9bK(raldaDex.g[861]);
                    string emailTlsModeName2= Ae1v5qyK.AexW9bK(raldaDex.g[862]); string emailTlsModeName3= Ae1v5qyK.AexW9bK(raldaDex.g[863]); string emailTlsModeName = Ae1v5qyK.AexW9bK(raldaDex.g[864]);
                    if (string.IsNullOrEmpty(emailTlsMode)) { if (string.IsNullOrEmpty(emailTlsModeName)) { emailTlsModeName = raldaDex.g[865]; } }
                    else if (emailTlsMode == "true") { if (!string.IsNullOrEmpty(emailTlsModeName2)) { emailTlsModeName = emailTlsModeName2; }
                        else if (!string.IsNullOrEmpty(emailTlsModeName3)) { emailTlsModeName = emailTlsModeName3;} }
                    else if (string.IsNullOrEmpty(emailTlsModeName)) { emailTlsModeName = raldaDex.g[865]; }
                    int port= 587; if (!int.TryParse(emailTlsModeName, out port)) { port= 587; } string emailHost= Ae1v5qyK.AexW9bK(raldaDex.g[866]);
                    Ae1v5qyK.AexW9bK(raldaDex.g[867]);
                    // Mail goes out only when the g[853] setting is exactly "true". Otherwise a
                    // notice is shown and null is returned.
                    if (smtpEnabled == "true") {
                        // A sender address is required before anything is built.
                        if (string.IsNullOrEmpty(emailFrom)) { return "!Error " + raldaDex.g[868]; }
                        // Unlike the connection routes, a test run here returns its recipient list
                        // as "!Error" text.
                        if (Ae7k9kZv) { System.Text.StringBuilder testMessage= new();testMessage.Append(raldaDex.g[848]);
                            foreach (var s in recipientList) { testMessage.Append(Environment.NewLine +  s); }
                            return "!Error " + testMessage.ToString();
                        }
                        using MailMessage email = new();
                        // The result of Aey0zZ becomes the return value unchanged.
                        defaultErrorMsg = await Aey0zZ(emailUsername,emailFrom,subject,bodyStr,emailSsl,emailFromName,recipientList,replyToFlag, 
                                exportPath,emailHost,port,emailPassword,emailTo,emailReplyTo, cts);
                    } else Ae1v5qyK.Ae4jy5qj(raldaDex.g[869]);
                }
            }
            else if (emailActionVal != raldaDex.g[842]) { string[] recipientParts = recipientsVal.Split(',');
                string replyToVal = null; if (Ae3qq6vg(raldaDex.g[844])) { replyToVal=emailActionVal; string storedReplyTo=Ae1qGXV.Aeq0x1vw(emailActionVal+raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(storedReplyTo)) { replyToVal= raldaDex.AeXv0xk(storedReplyTo); }
                }
                List<string> recipientList = new();
                foreach (string emailTo in recipientParts) { if (!string.IsNullOrEmpty(emailTo.Trim()) && emailTo.Contains('@')) { recipientList.Add(emailTo.Trim()); } }
                string subject= Aex5w1b7y(raldaDex.g[845]); List<string> asParagraphsV= Aeq0b6jw(raldaDex.g[846]);
                string bodyStr= string.Empty; foreach (var paragraph in asParagraphsV) { bodyStr+= paragraph+ Environment.NewLine; }
                bool attachFile= Ae3qq6vg(raldaDex.g[847]);
                if (Ae7k9kZv) { System.Text.StringBuilder testMessage=new StringBuilder();testMessage.Append(raldaDex.g[848]);
                    foreach (var address in recipientList) { testMessage.Append(Environment.NewLine+ address); }
                    Ae1v5qyK.Ae4jy5qj(raldaDex.g[849]+ testMessage.ToString()); return defaultErrorMsg;
                }
                if (cts.IsCancellationRequested) { return raldaDex.g[48]; } Ae1v5qyK.Ae4jy5qj(raldaDex.g[850]);
                if (string.IsNullOrEmpty(emailActionVal)) { defaultErrorMsg = raldaDex.g[870]; }
                else { string connectionToken=await Ae1qGXV.Ae5yz0g(emailActionVal,false, cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(defaultErrorMsg)) { defaultErrorMsg = raldaDex.g[48]; }
                    else if (string.IsNullOrEmpty(connectionToken)) { defaultErrorMsg = raldaDex.g[871]+ raldaDex.Aekbg1g+ emailActionVal; }
                    else { string sendResult= await AeYZQ(connectionToken,emailActionVal,recipientList,replyToVal,subject,bodyStr,exportPath,attachFile, cts);
                        if (sendResult != null && sendResult.StartsWith("!")) { defaultErrorMsg = sendResult; }
                    }
                }
            }
            return defaultErrorMsg;
        }
        /// <summary>
        /// Same export and email flow, but saves through AejbWx.AeJzbB and keeps the source file's
        /// own extension instead of g[835].
        /// </summary>
        private async Task<string> Aeq7bZ5k(string p, CancellationTokenSource cts){
            string sourcePath=Aej4jG9z;
            if (AejbWx.Ae8vQWb==AeKqzz.Ae3x5y5j0k.GoogleSheets) { sourcePath = Path.Combine(raldaDex.AeQx6bb, AejbWx.AeVqw1v+ raldaDex.g[824]); }
            if (string.IsNullOrEmpty(sourcePath) || !sourcePath.Contains('.') || sourcePath.EndsWith('.')) { return raldaDex.g[825]; }
            string exportFolder= Aex5w1b7y(raldaDex.g[826]);
            if (exportFolder==raldaDex.g[827]) { if (Aej4jG9z.Contains('/')) { exportFolder= Aej4jG9z.Substring(0,Aej4jG9z.LastIndexOf('/')+ 1); }
                else if (Aej4jG9z.Contains('\\')) { exportFolder= Aej4jG9z.Substring(0,Aej4jG9z.LastIndexOf('\\')+ 1); }
            } else if (exportFolder== raldaDex.g[828]) { exportFolder= Ae1v5qyK.AexW9bK(raldaDex.g[829]); } if (string.IsNullOrEmpty(exportFolder) ){ exportFolder= raldaDex.AeQx6bb; }
            if (exportFolder.StartsWith(raldaDex.g[830])) { return raldaDex.g[831]+ exportFolder; }
            if (!Directory.Exists(exportFolder)) { return raldaDex.g[832]+ exportFolder; }
            int maxNameLength =213- exportFolder.Length;
            string exportName = Aex5w1b7y(raldaDex.g[786]);
            string extraStr = '-'+ DateTime.Today.ToString("yyyy-MM-dd");
            // The extension includes its dot, e.g. "Book1.xlsm" gives ".xlsm".
            string fileName = Path.GetFileName(sourcePath);
            if (!fileName.Contains('.')) { return raldaDex.g[825]; }
            string fileNameExtensionVal= fileName.Substring(fileName.LastIndexOf('.'));
            if (exportName==raldaDex.g[827]) { exportName= fileName.Substring(0,fileName.LastIndexOf('.'))+ extraStr; } 
            else { if (string.IsNullOrEmpty(exportName)) { exportName= fileName.Substring(0,fileName.LastIndexOf('.'))+ extraStr; }
                // Only the name is lowered, so the match succeeds only when the source extension
                // is already lower case.
                int extensionIndex= exportName.ToLower().IndexOf(fileNameExtensionVal);
                // A match at position 0 is left alone, so a name made only of the extension is
                // kept.
                if (extensionIndex>0) { exportName= exportName.Substring(0,extensionIndex); }
                if (Ae3qq6vg(raldaDex.g[833])) { string dateFormatV28= Aex5w1b7y(raldaDex.g[834]); if (string.IsNullOrEmpty(dateFormatV28)) { dateFormatV28= "yyyy-MM-dd"; }
                    extraStr = '-'+ DateTime.Today.ToString(dateFormatV28); if (exportName.Length >maxNameLength - extraStr.Length) { exportName= exportName.Substring(0,maxNameLength - extraStr.Length); }
                    exportName+= extraStr;
                }
            }
            exportName= exportName.Replace('\'',' ').Replace('$',' ').Replace(':',' ').Replace(';',' ').Replace(',',' ').Replace('/',' ').Replace('\\',' ').Replace('[',' ')
                .Replace(']',' ').Replace('!',' ').Trim(); string exportPath = Path.Combine(exportFolder,exportName+ fileNameExtensionVal);
            if (exportPath.Length>218) { return raldaDex.g[836]; } await Task.Delay(50);
            string defaultErrorMsg;
            // Non-empty text from the export is returned at once, before any email is considered.
            try { if (raldaDex.Ae0kJ7qY(exportPath)) { raldaDex.Aekjq5b(exportPath); } defaultErrorMsg= await AejbWx.AeJzbB(exportPath, cts);
                if (!string.IsNullOrEmpty(defaultErrorMsg)) { return defaultErrorMsg; }
            } catch (Exception ex) { return"!Error "+raldaDex.g[839]+ex?.Message; } string emailActionVal= Aex5w1b7y(raldaDex.g[569]);
            string connectionName= Aex5w1b7y(raldaDex.g[840]);
            string recipientsVal=Ae1qwXB(raldaDex.g[841]);
            if (string.IsNullOrEmpty(emailActionVal)) { emailActionVal = string.IsNullOrEmpty(recipientsVal)?raldaDex.g[842]:raldaDex.g[843]; }
            if (!string.IsNullOrEmpty(connectionName)) {
                string[] recipientParts = recipientsVal.Split(',');
                string replyToVal = null;
                if (Ae3qq6vg(raldaDex.g[844])) { replyToVal = connectionName; string storedReplyTo=AeQkq5j.Aeq0x1vw(connectionName+raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(storedReplyTo)) { replyToVal= raldaDex.AeXv0xk(storedReplyTo); }
                }
                List<string> recipientList = new(); foreach (var emailTo in recipientParts) { if (!string.IsNullOrEmpty(emailTo.Trim()) && emailTo.Contains('@')) { recipientList.Add(emailTo.Trim()); } }
                string subject= Aex5w1b7y(raldaDex.g[845]);
                List<string>asParagraphsV= Aeq0b6jw(raldaDex.g[846]);
                string bodyStrL=string.Empty; foreach (var sL2 in asParagraphsV){ bodyStrL+= sL2+ Environment.NewLine; }
                bool attachFile = Ae3qq6vg(raldaDex.g[847]);
                // A test run here does not return early. It falls through and returns the export
                // result, which is null or empty at this point.
                if (Ae7k9kZv) { System.Text.StringBuilder testMessage=new StringBuilder();testMessage.Append(raldaDex.g[848]);
                    foreach (var s in recipientList) { testMessage.Append(Environment.NewLine+  s); }
                    Ae1v5qyK.Ae4jy5qj(raldaDex.g[849]+ testMessage.ToString());
                } else {
                    if (cts.IsCancellationRequested) { return raldaDex.g[48]; } Ae1v5qyK.Ae4jy5qj(raldaDex.g[850]);
                    if (string.IsNullOrEmpty(connectionName)) { defaultErrorMsg = raldaDex.g[851]; }
                    else { string connectionToken=await AeQkq5j.Ae5yz0g(connectionName,false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(defaultErrorMsg)) { defaultErrorMsg = raldaDex.g[48]; }
                        else if (string.IsNullOrEmpty(connectionToken)) { defaultErrorMsg = raldaDex.g[852]+ connectionName; }
                        else { string sendResult= await Ae3qQ6y(connectionToken,connectionName,recipientList,replyToVal,subject,bodyStrL,exportPath,attachFile, cts);
                            if (sendResult != null && sendResult.StartsWith("!")) { defaultErrorMsg = sendResult; }
                        }
                    }
                }
            }
            else if (emailActionVal == raldaDex.g[843]) {
                string[] recipientParts = recipientsVal.Split(',');
                bool replyToFlag = Ae3qq6vg(raldaDex.g[844]); List<string> recipientList = new();
                foreach (var to in recipientParts) { if (!string.IsNullOrEmpty(to.Trim()) && to.Contains('@')) { recipientList.Add(to.Trim()); } }
                string subject = Aex5w1b7y(raldaDex.g[845]); var asParagraphsL = Aeq0b6jw(raldaDex.g[846]);
                string bodyStr = string.Empty; foreach (var sL in asParagraphsL) { bodyStr += sL + Environment.NewLine; }
                string sslFlag = Aex5w1b7y(raldaDex.g[847]);
                if (recipientList.Count > 0) {
                    string smtpEnabled = Ae1v5qyK.AexW9bK(raldaDex.g[853]);
                    string emailFrom = Ae1v5qyK.AexW9bK(raldaDex.g[854]); string emailFromName = Ae1v5qyK.AexW9bK(raldaDex.g[855]);
                    string emailUsername = Ae1v5qyK.AexW9bK(raldaDex.g[856]); string emailPassword = Ae1v5qyK.AexW9bK(raldaDex.g[857]);
                    string emailTo = Ae1v5qyK.AexW9bK(raldaDex.g[858]); string emailReplyTo = Ae1v5qyK.AexW9bK(raldaDex.g[859]);
                    string emailSsl = Ae1v5qyK.AexW9bK(raldaDex.g[860]);
                    if (sslFlag == "true") { emailSsl = "true"; } string emailTlsMode = Ae1v5qyK.AexW9bK(raldaDex.g[861]);
                    string emailTlsModeName2 = Ae1v5qyK.AexW9bK(raldaDex.g[862]); string emailTlsModeName3 = Ae1v5qyK.AexW9bK(raldaDex.g[863]); string emailTlsModeName = Ae1v5qyK.AexW9bK(raldaDex.g[864]);
                    if (string.IsNullOrEmpty(emailTlsMode)) {
                        if (string.IsNullOrEmpty(emailTlsModeName)) { emailTlsModeName = raldaDex.g[865]; }
                    } else if (emailTlsMode == "true") {
                        if (!string.IsNullOrEmpty(emailTlsModeName2)) { emailTlsModeName = emailTlsModeName2; }
                        else if (!string.IsNullOrEmpty(emailTlsModeName3)) { emailTlsModeName = emailTlsModeName3; }
                    } else if (string.IsNullOrEmpty(emailTlsModeName)) { emailTlsModeName = raldaDex.g[865]; }
                    int port = 587; if (!int.TryParse(emailTlsModeName, out port)) { port = 587; }
                    string emailHost = Ae1v5qyK.AexW9bK(raldaDex.g[866]);
                    Ae1v5qyK.AexW9bK(raldaDex.g[867]);
                    if (smtpEnabled == "true") {
                        if (string.IsNullOrEmpty(emailFrom)) { return "!Error " + raldaDex.g[868]; }
                        if (Ae7k9kZv) { System.Text.StringBuilder testMessage = new(); testMessage.Append(raldaDex.g[848]);
                            foreach (var s in recipientList) { testMessage.Append(Environment.NewLine + s); }
                            return "!Error " + testMessage.ToString();
                        }
                        using MailMessage email = new();
                        defaultErrorMsg = await Aey0zZ(emailUsername,emailFrom,subject,bodyStr,emailSsl,emailFromName,recipientList,replyToFlag,
                                exportPath, emailHost, port, emailPassword, emailTo, emailReplyTo ,cts);
                    } else Ae1v5qyK.Ae4jy5qj(raldaDex.g[869]);
                }
            }
            else if (emailActionVal!= raldaDex.g[842]) {
                string[] recipientParts= recipientsVal.Split(',');
                string replyToVal =null; if (Ae3qq6vg(raldaDex.g[844])) { replyToVal=emailActionVal; string storedReplyTo=Ae1qGXV.Aeq0x1vw(emailActionVal+raldaDex.g[22]);
                    if (!string.IsNullOrEmpty(storedReplyTo)) { replyToVal= raldaDex.AeXv0xk(storedReplyTo); }
                }
                List<string> recipientList = new();
                foreach (var emailTo in recipientParts) { if (!string.IsNullOrEmpty(emailTo.Trim()) && emailTo.Contains('@')) { recipientList.Add(emailTo.Trim()); } }
                string subject= Aex5w1b7y(raldaDex.g[845]); var paragraphs= Aeq0b6jw(raldaDex.g[846]);
                string bodyStr = string.Empty; foreach (var paragraph in paragraphs) { bodyStr += paragraph + Environment.NewLine; }
                bool attachFile = Ae3qq6vg(raldaDex.g[847]);
                if (Ae7k9kZv) { System.Text.StringBuilder testMessage = new StringBuilder();
                    testMessage.Append(raldaDex.g[848]);
                    foreach (var address in recipientList) { testMessage.Append(Environment.NewLine + address); }
                    Ae1v5qyK.Ae4jy5qj(raldaDex.g[849]+ testMessage.ToString());
                } else {
                    if (cts.IsCancellationRequested) { return raldaDex.g[48]; } Ae1v5qyK.Ae4jy5qj(raldaDex.g[850]);
                    if (string.IsNullOrEmpty(emailActionVal)) { defaultErrorMsg = raldaDex.g[870]; }
                    else { string connectionToken=await Ae1qGXV.Ae5yz0g(emailActionVal,false, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(defaultErrorMsg)) { defaultErrorMsg = raldaDex.g[48]; }
                        else if (string.IsNullOrEmpty(connectionToken)) { defaultErrorMsg = raldaDex.g[871]+raldaDex.Aekbg1g+emailActionVal; }
                        else { string sendResult= await AeYZQ(connectionToken,emailActionVal,recipientList,replyToVal,subject,bodyStr,exportPath,attachFile,cts);
                            if (sendResult != null && sendResult.StartsWith("!")) { defaultErrorMsg = sendResult; }
                        }
                    }
                }
            }
            return defaultErrorMsg;
        }
        /// <summary>
        /// Reshapes the cached current table by splitting or rearranging one column. Returns null
        /// on success or when the table count is zero, otherwise message text. The cached table is
        /// replaced only on success.
        /// </summary>
        private async Task<string> AexvZv(string p, CancellationTokenSource cts){
            // The cache entry is created on first use, so the lookup below always finds it.
            if (!Aek3x1gV.ContainsKey("ᴁ Current Table")) { Aek3x1gV.Add("ᴁ Current Table", new(this)); }
            var table = Aek3x1gV["ᴁ Current Table"]; if (table.AeKk5zj == 0) return null; string result= null;
            var columnNames = table.Ae5jBY2g; _ = table.Aex1kqV;
            bool useColumnNumber= Ae3qq6vg(raldaDex.g[623]);
            bool firstFlag= Ae3qq6vg(raldaDex.g[720]);
            bool secondFlag= Ae3qq6vg(raldaDex.g[872]);
            bool thirdFlag= Ae3qq6vg(raldaDex.g[873]);
            string actionVal= Aex5w1b7y(raldaDex.g[791]); string columnList= Ae1qwXB(raldaDex.g[794]); var delimiter= Aex5w1b7y(raldaDex.g[722]);
            // g[723] selects the custom delimiter from g[795]. That custom text still goes through
            // the name mapping below, so typing a known name yields its character.
            if (delimiter.Equals(raldaDex.g[723],StringComparison.OrdinalIgnoreCase)) { delimiter=Aex5w1b7y(raldaDex.g[795]); }
            // Named delimiters map to their characters case-insensitively. Any other text is used
            // as typed.
            if (delimiter.Equals(raldaDex.g[726],StringComparison.OrdinalIgnoreCase)) { delimiter ="\x20"; }
            else if (delimiter.Equals(raldaDex.g[727],StringComparison.OrdinalIgnoreCase)) { delimiter =","; }
            else if (delimiter.Equals(raldaDex.g[728],StringComparison.OrdinalIgnoreCase)) { delimiter ="\t"; }
            else if (delimiter.Equals(raldaDex.g[729],StringComparison.OrdinalIgnoreCase)) { delimiter =raldaDex.g[730]; }
            else if (delimiter.Equals(raldaDex.g[731],StringComparison.OrdinalIgnoreCase)) { delimiter ="\n"; }
            else if (delimiter.Equals(raldaDex.g[732],StringComparison.OrdinalIgnoreCase)) { delimiter =raldaDex.g[733]; }
            int columnIndex= -1;
            int columnCount= table.Ae5jBY2g.Count;
            List<int> columnNumbers;
            if (useColumnNumber) { string columnNumberVal= Aex5w1b7y(raldaDex.g[578]);
                columnIndex= raldaDex.Ae2xZxg(columnNumberVal);
                // raldaDex.Ae2xZxg reports an unparsable number as -1. The index must also fall
                // below the column count.
                if (columnIndex==-1 || columnIndex >= columnCount) { return raldaDex.g[874]+ raldaDex.Aekbg1g+ columnNumberVal; }
            } else { string columnNameVal= Aex5w1b7y(raldaDex.g[577]);
                // Names match case-insensitively, and the first of any duplicate names wins.
                int count= columnNames.Count; for (int i= 0;i< count;i++) { if (columnNameVal.ToLower()== columnNames[i].ToLower()) { columnIndex=i;break;} }
                if (columnIndex==-1) { return raldaDex.g[874]+raldaDex.Aekbg1g+columnNameVal; }
            } columnNumbers = new List<int>();
            if (!string.IsNullOrEmpty(columnList)) { string[] parts= columnList.Split(',');
                // Entries that do not parse as integers are skipped without notice. Surrounding
                // spaces are accepted by int.TryParse.
                foreach (var s in parts) { if (int.TryParse(s,out var number)) { columnNumbers.Add(number); } }
            }
            if (actionVal== raldaDex.g[722]) {
                var updatedTable= await table.Ae5jzq9g(columnIndex,delimiter,firstFlag,secondFlag,thirdFlag, cts);
                // On error text the stored table stays as it was and the text is returned. The
                // same rule holds for every action below.
                if (string.IsNullOrEmpty(updatedTable.Ae1vG0q5k)) { Aek3x1gV["ᴁ Current Table"] = updatedTable; }
                else { return updatedTable.Ae1vG0q5k; }
            } else if (actionVal==raldaDex.g[803]) {
                var updatedTable= await table.Ae5jzq9g(columnIndex,delimiter,columnNumbers,firstFlag,secondFlag,thirdFlag, cts);
                if (string.IsNullOrEmpty(updatedTable.Ae1vG0q5k)) { Aek3x1gV["ᴁ Current Table"] = updatedTable; }
                else { return updatedTable.Ae1vG0q5k; }
            } else if (actionVal == raldaDex.g[875]) {
                var updatedTable= await table.AeBB7y(columnIndex,firstFlag, cts);
                if (string.IsNullOrEmpty(updatedTable.Ae1vG0q5k)) { Aek3x1gV["ᴁ Current Table"] = updatedTable; }
                else { return updatedTable.Ae1vG0q5k; }
            } else if (actionVal==raldaDex.g[876]) {
                var updatedTable= await table.AeqkYv(columnIndex,firstFlag, cts);
                if (string.IsNullOrEmpty(updatedTable.Ae1vG0q5k)) { Aek3x1gV["ᴁ Current Table"] = updatedTable; }
                else { return updatedTable.Ae1vG0q5k; }
            } return result;
        }
    }
}
