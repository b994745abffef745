/*
 * Finds a license folder by trying the executable's directory, then a folder under common
 * application data, then one under the user's documents. It reads a per-user entry from the
 * license file to pick a user data folder, falling back to the documents folder. It deletes a
 * refresh queue file there, then checks scheduled tasks and starts a companion executable when a
 * matching task last failed. The static folder properties are filled in that order inside Main,
 * each step using the one before.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;


namespace LoginCheck {
    static class Program {

        internal static string AddinFolderName = "PririTiaAddin";
        internal static string BaseDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Stays null when no candidate folder qualifies, which makes the license parsing step
        /// skip.
        /// </summary>
        internal static string LicenseFolder { get; set; } = null;
        internal static string UserDataFolder { get; set; } = null;
        internal const string LicenseFileName = "aeLicense11.config";

        [STAThread]
        static void Main(string[] args) {
           
            // First candidate is accepted only if the license file itself exists in the
            // executable's directory.
            try {
                if (File.Exists(Path.Combine(BaseDirectory, LicenseFileName))) {
                    LicenseFolder = BaseDirectory;
                }
            }
            catch { }

            if (string.IsNullOrEmpty(LicenseFolder)) {
                try {
                    // Unlike the other two candidates, this one is kept when the folder exists,
                    // even if the license file is missing; ReadLines then returns an empty list.
                    LicenseFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), AddinFolderName);
                    if (!Directory.Exists(LicenseFolder)) {
                        LicenseFolder = null;
                    }
                }
                catch { LicenseFolder = null; }
            }

            if (string.IsNullOrEmpty(LicenseFolder)) {
                try {
                    LicenseFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), AddinFolderName);
                    if (!File.Exists(Path.Combine(LicenseFolder, LicenseFileName))) {
                        LicenseFolder = null;
                    }
                }
                catch { LicenseFolder = null; }
            }

            // Directory.Exists returns false for null, so no license folder means no parsing and
            // the fallback below applies.
            if (Directory.Exists(LicenseFolder)) {
                List<string> lines = ReadLines(Path.Combine(LicenseFolder, LicenseFileName));
                foreach (var line in lines) {
                    if (string.IsNullOrWhiteSpace(line) == false && line.Contains("=")) {
                        // Splits at the first "=", so the value may itself contain "=". For
                        // example, "Useralice=D:\Data" with user name "alice" gives key
                        // "Useralice" and value "D:\Data".
                        string key = line.Substring(0, line.IndexOf("="));
                        string value = line.Substring(line.IndexOf("=") + 1);
                        // The key match is case-sensitive, and the first matching line wins.
                        if (string.IsNullOrWhiteSpace(key) == false && string.IsNullOrWhiteSpace(value) == false && key == "User" + Environment.UserName) {
                            UserDataFolder = value;
                            break;
                        }
                    }
                }
             }
            // Uses the documents subfolder if it exists, otherwise the documents folder itself.
            if (string.IsNullOrEmpty(UserDataFolder)) {
                string userPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                UserDataFolder = System.IO.Path.Combine(userPath, AddinFolderName);
                if (!Directory.Exists(UserDataFolder)) {
                    UserDataFolder = userPath;
                }
            }
            string aeRefreshQueueFile = Path.Combine(UserDataFolder, "aeRefreshQueue.config");
            // Delete failures are ignored so the task check below still runs.
            try {
                if (File.Exists(aeRefreshQueueFile)) {
                    File.Delete(aeRefreshQueueFile);
                }
            }
            catch { }

            // These settings must be made before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            using (TaskService ts = new TaskService()) {
                // Only tasks in the root folder whose names start with "PririTiaRefresh" are
                // checked. A nonzero last result opens the galdenor once, and the loop
                // stops at the first failure.
                foreach (Task t in ts.RootFolder.Tasks) {
                    if (t.Name.StartsWith("PririTiaRefresh") == true) {
                        if (t.LastTaskResult != 0) {
                            Process.Start(new ProcessStartInfo() { FileName = Path.Combine(BaseDirectory, "qualaZo.exe") });
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns an empty list for a null or empty path or a missing file. If reading fails
        /// partway, the lines read so far are returned.
        /// </summary>
        internal static List<string> ReadLines(string path) {
            List<string> lines = new List<string>();

            if (!string.IsNullOrEmpty(path)) {
                try {
                    if (File.Exists(path)) {
                        FileInfo fileInfo = new FileInfo(path);
                        using (StreamReader reader = fileInfo.OpenText()) {
                            while (!reader.EndOfStream) {
                                string line = reader.ReadLine();
                                lines.Add(line ?? string.Empty);
                            }
                        }
                    }
                }
                catch (Exception) {
                }
            }
            return lines;
        }
    }
}
