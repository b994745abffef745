/*
 * Holds the report form's change-notifying state: each property raises OnPropertyChanged when set,
 * and many setters also switch on one of three range flags (start, duration, end). The flag
 * setters stop all three from staying on together, because turning on the third clears another.
 * While IsBusy is true, the setters store values without these cascades. The account helpers turn
 * a picked entry into AccountName and rebuild the selectable account list. The popup helpers and
 * WaitForMainWindowAsync swap StatusText while the user is elsewhere and then put it back.
 */
using System;
using System.Buffers.Text;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;

namespace PririTia.melnoMex {
    public partial class Reports {

        public string? Ae4kyZB { get => AeKzg5g; set { if (AeKzg5g != value) { AeKzg5g = value; OnPropertyChanged(nameof(Ae4kyZB)); } } }
        public string? AeK2x2wv { get => Ae7xyW2z; set { if (Ae7xyW2z != value) { Ae7xyW2z = value; OnPropertyChanged(nameof(AeK2x2wv)); } } }
        public string? Ae5v8j7zy { get => Ae7kKKW; set { if (Ae7kKKW != value) { Ae7kKKW = value; OnPropertyChanged(nameof(Ae5v8j7zy)); } } }
        /// <summary>
        /// This setter has no equality check, so it raises a change every time. A non-empty value
        /// while not busy writes a start mode into AeJB6x1x, which in turn switches on AeW9v1v.
        /// </summary>
        public string? Ae2qbz5v { get => Aeq4x9gY; set { Aeq4x9gY = value; OnPropertyChanged(nameof(Ae2qbz5v)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeJB6x1x = raldaDex.g[951]; } } }

        /// <summary>
        /// With duration and end already on, turning start on clears duration, leaving start and
        /// end.
        /// </summary>
        public bool AeW9v1v { get => useStart; set { if (useStart != value) { useStart = value; OnPropertyChanged(nameof(AeW9v1v)); if (value && AeV5vw && Ae2qq8qy) { AeV5vw = false; } } } }
        /// <summary>
        /// With start and end already on, turning duration on clears start, leaving duration and
        /// end.
        /// </summary>
        public bool AeV5vw { get => useDuration; set { if (useDuration != value) { useDuration = value; OnPropertyChanged(nameof(AeV5vw)); if (value && AeW9v1v && Ae2qq8qy) { AeW9v1v = false; } } } }
        /// <summary>
        /// With start and duration already on, turning end on clears start rather than duration,
        /// leaving duration and end.
        /// </summary>
        public bool Ae2qq8qy { get => useEnd; set { if (useEnd != value) { useEnd = value; OnPropertyChanged(nameof(Ae2qq8qy)); if (value && AeW9v1v && AeV5vw) { AeW9v1v = false; } } } }


        /// <summary>
        /// Popup visibility: AejXQZ sets it and Ae5jQ3jy clears it.
        /// </summary>
        bool AeQKqY { get => Aeqj8q3z; set { if (value != Aeqj8q3z) { Aeqj8q3z = value; OnPropertyChanged(nameof(AeQKqY)); } } }

        string? Ae2qzg3w { get => AeGkz; set { if (value != AeGkz) { AeGkz = value; OnPropertyChanged(nameof(Ae2qzg3w)); } } }

        string? Ae1kz9z { get => AexZK; set { if (value != AexZK) { AexZK = value; OnPropertyChanged(nameof(Ae1kz9z)); } } }

        void AejXQZ(string text) {
            AeQKqY = true;
            Ae1kz9z = text;
        }

        /// <summary>
        /// Closing the popup puts the saved description back in StatusText and then reloads the
        /// account names.
        /// </summary>
        void Ae5jQ3jy() {
            // close popup
            StatusText = description;  // restore description
            AeQKqY = false;
            LoadAccountNames();
        }

        /// <summary>
        /// Returns without change if cancellation was already requested or the value is null or
        /// empty. Otherwise it clears Aeqxyv before resolving AccountName. An exception is shown in
        /// StatusText only when StatusText is not null.
        /// </summary>
        private async Task Aejq1jg(string value, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return;
            }

            try {
                if (!string.IsNullOrEmpty(value)) {
                    Aeqxyv = null;
                    // value has the format "name (id:1111)" or "* Default Account"
                    if (value.StartsWith('*')) {
                        AejGZW = "* Default Account";
                        AccountName = BingAccounts.GetDefaultAccount();
                    } else {
                        AejGZW = value;
                        AccountName = await HostWindow.ResolveInput(id: value, cts);
                    }
                }
            } catch (Exception e) {
                if (StatusText != null) {
                    StatusText = "!Exception " + e?.Message;
                }
            }
        }

        /// <summary>
        /// Rebuilds Aek7zk3v and clears the current pick. The first entry is "*" plus the default
        /// account's name, falling back to the raw stored key when no name is found. Connector
        /// names equal to that name are skipped. For example, default "Alpha" with connector names
        /// "Alpha" and "Beta" gives "*Alpha" and "Beta".
        /// </summary>
        private async Task<string?> AeJK5j7y(CancellationTokenSource cts) {
            Aek7zk3v.Clear();
            Aej7j2kX = null;
            string accountKey = BingAccounts.GetValue(AccountName + raldaDex.g[2186]);
            string accountName = raldaDex.AeX7v1b1b(accountKey);
            if (string.IsNullOrEmpty(accountName)) {
                accountName = accountKey;
            }

            Aek7zk3v.Add("*" + accountName);
            var accounts = await Connector.Current.Aej4x4wj(AccountName, cts);
            foreach (var s in accounts) {
                // When both the name and the key are empty, the first connector name becomes the
                // value that later names are compared against.
                if (string.IsNullOrEmpty(accountName)) {
                    accountName = s;
                    Aek7zk3v.Add(s);
                } else if (accountName != s) { // remove duplicates
                    Aek7zk3v.Add(s);
                }
            }

            // The starred default entry is added before the loop, so it is the one returned here.
            if (Aek7zk3v.Count > 0) {
                return Aek7zk3v[0];
            }

            return null;
        }

        public string? Aej7j2kX { get => AeQgjK; set { if (AeQgjK != value) { AeQgjK = value; OnPropertyChanged(nameof(Aej7j2kX)); } } }

        public string? AekXX3w { get => Ae6x6yYV; set { if (Ae6x6yYV != value) { Ae6x6yYV = value; OnPropertyChanged(nameof(AekXX3w)); } } }

        public string? Aexzw9w { get => AeJ7bG1g; set { if (AeJ7bG1g != value) { AeJ7bG1g = value; OnPropertyChanged(nameof(Aexzw9w)); } } }

        public string? Aeq5ygg { get => AeQ8vk0z; set { if (AeQ8vk0z != value) { AeQ8vk0z = value; OnPropertyChanged(nameof(Aeq5ygg)); } } }

        public string? Ae3q2b2x8w { get => AeQk2zz; set { if (AeQk2zz != value) { AeQk2zz = value; OnPropertyChanged(nameof(Ae3q2b2x8w)); } } }

        public string? Ae3kGQ { get => presetRange; set { if (presetRange != value) { presetRange = value; OnPropertyChanged(nameof(Ae3kGQ)); } } }

        public string? Aek0b8w7q { get => Ae2k4z4gY; set { if (Ae2k4z4gY != value) { Ae2k4z4gY = value; OnPropertyChanged(nameof(Aek0b8w7q)); } } }

        /// <summary>
        /// Like Ae2qbz5v, but it sets an end mode, which switches on Ae2qq8qy.
        /// </summary>
        public string? Aev6bg { get => Ae8k5b5k; set { Ae8k5b5k = value; OnPropertyChanged(nameof(Aev6bg)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeXzGW = raldaDex.g[955]; } } }

        /// <summary>
        /// Any setting of this string, even to its current value, turns on the AeW9v1v report flag.
        /// That is why the date and option setters below route through it instead of setting the
        /// flag directly.
        /// </summary>
        public string? AeJB6x1x { get => startMode; set { if (startMode != value) { startMode = value; OnPropertyChanged(nameof(AeJB6x1x)); } if (!IsBusy) { AeW9v1v = true; } } }

        /// <summary>
        /// Only a real date change picks the start mode here; setting the same date does nothing.
        /// </summary>
        public DateTime? AegQK { get => startOnDate; set { if (startOnDate != value) { startOnDate = value; OnPropertyChanged(nameof(AegQK)); if (!IsBusy) { AeJB6x1x = raldaDex.g[949]; } } } }

        public string? AekQG { get => AeXQK; set { AeXQK = value; OnPropertyChanged(nameof(AekQG)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeJB6x1x = raldaDex.g[950]; } } }

        /// <summary>
        /// Duration inputs switch AeV5vw on directly; there is no mode string for them.
        /// </summary>
        public string? Aey3q0z { get => Ae9vKW; set { Ae9vKW = value; OnPropertyChanged(nameof(Aey3q0z)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeV5vw = true; } } }

        public string? Ae8xK4q { get => Ae8jVQ; set { Ae8jVQ = value; OnPropertyChanged(nameof(Ae8xK4q)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeV5vw = true; } } }


        /// <summary>
        /// Every set, even of an equal value, switches on Ae2qq8qy when not busy. The end date and
        /// end option setters depend on this.
        /// </summary>
        public string? AeXzGW { get => Ae5jYZJ; set { Ae5jYZJ = value; OnPropertyChanged(nameof(AeXzGW)); if (!IsBusy) { Ae2qq8qy = true; } } }

        public DateTime? AeQqWx { get => Ae2gvY; set { Ae2gvY = value; OnPropertyChanged(nameof(AeQqWx)); if (!IsBusy) { AeXzGW = raldaDex.g[954]; } } }

        public string? Ae0qGW4y { get => AeqyJy; set { AeqyJy = value; OnPropertyChanged(nameof(Ae0qGW4y)); if (!IsBusy && !string.IsNullOrEmpty(value)) { AeXzGW = raldaDex.g[956]; } } }


        /// <summary>
        /// Returns null when cancellation was already requested or the response has no '!';
        /// otherwise it returns the whole response as the error. StatusText shows a waiting message
        /// during the call and is then set back to its earlier value.
        /// </summary>
        async Task<string?> WaitForMainWindowAsync(CancellationTokenSource cts) {
            // asks the main window to refresh the token if necessary
            // returns error if "!"

            if (cts.IsCancellationRequested) {
                return null;
            }

            string? error = null;
            var savedDescription = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            var response = await HostWindow.PickCellAddress(bypassActiveTab: false, cts); // open main window and request token with btnRefreshToken_Click
            if (!string.IsNullOrEmpty(response) && response.Contains('!')) {
                error = response;
            }

            StatusText = savedDescription;  // Restore description
            return error;
        }

        int TimePeriodMode { get; set; }
    }
}
