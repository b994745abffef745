/*
 * Holds the form state for a request that gets page speed insights for one or more URLs: URL text,
 * category, locale, strategy, a verbose Lighthouse flag and a busy flag. On initialization it
 * reuses the step lines of a matching open popup. After the first render it loads saved settings
 * from Connector.StepLines into those fields while IsBusy is true. MessageStyleFormat picks a
 * style entry from the current message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace PririTia.alleLix
{
    public partial class PageSpeedInsights
    {
        /// <summary>
        /// Serves as the default message and as the comparison value in MessageStyleFormat, so the
        /// two must stay identical.
        /// </summary>
        private static string description = "Slow API. Obtain the PageSpeed Insights for one or more Urls.";

        public string? message { get; set; } = description;

        public string MessageStyleFormat
        {
            get
            {
                // There are three outcomes: the default description, the waiting text, and
                // anything else, including null and exception messages, which gets g[4808].
                if (message == description)
                {
                    return raldaDex.g[4806];
                }
                if (message == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];
            }
        }


        /// <summary>
        /// Starts true so the page counts as busy until the first render finishes loading.
        /// </summary>
        bool isBusy = true;
        internal bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            // The event is raised only for a non-null property name.
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }


        public bool CheckBoxVerboseLighthouseChecked { get; set; }


        private string? Timing { get; set; }


        protected override void OnInitialized()
        {
            // The current URI, with its base URI replaced by g[59], becomes the key into
            // OpenPopups. With no match, context and DownloadData keep their prior values.
            contextFilename = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(contextFilename))
            {
                context = raldaDex.OpenPopups[contextFilename];
                DownloadData = context.StepLines;
            }
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                IsBusy = true;
                // Forces a re-render so the busy state shows before the slow loading starts.
                await InvokeAsync(new Action(StateHasChanged));

                try
                {
                    // Settings are loaded only when step lines exist; otherwise every field keeps
                    // its default.
                    if (Connector.StepLines.Count > 0)
                    {
                        await LoadSettingsAsync(Connector.StepLines);
                    }
                }
                finally
                {
                    // This runs in finally, so the wait and the reset of IsBusy happen even if
                    // loading throws.
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        internal async Task LoadSettingsAsync(List<string>? settings)
        {
            // A null input becomes an empty list, so DownloadData is never null.
            if (settings == null)
            {
                DownloadData = new List<string>();
            }
            else
            {
                DownloadData = settings;
            }

            Timing = GetSetting(raldaDex.g[4870]);

            try
            {
                // Each key is applied only if present, so a missing key leaves that field
                // unchanged.
                var t = Connector.Aeq1b0q1w(settings);
                if (t.ContainsKey(raldaDex.g[902]))
                {
                    string r = t[raldaDex.g[902]].ToString()!;
                    // Braces become square brackets, for example "{a}" becomes "[a]".
                    UrlText = r.Replace('{', '[').Replace('}', ']');
                }
                if (t.ContainsKey(raldaDex.g[3505]))
                {
                    CategoryText = t[raldaDex.g[3505]].ToString();
                }
                if (t.ContainsKey(raldaDex.g[4233]))
                {
                    LocaleText = t[raldaDex.g[4233]].ToString();
                }
                if (t.ContainsKey(raldaDex.g[4234]))
                {
                    StrategyText = t[raldaDex.g[4234]].ToString();
                }
                // Only sets the flag to true; a missing or different value never clears a previous
                // true.
                if (t.ContainsKey(raldaDex.g[4235]) && t[raldaDex.g[4235]].ToString()!.Equals(raldaDex.g[175], StringComparison.InvariantCultureIgnoreCase))
                {
                    CheckBoxVerboseLighthouseChecked = true;
                }
            }
            catch (Exception ex)
            {
                // Only a non-null message is replaced, so a null message stays null after a
                // failure.
                if (message != null)
                    message = "!Exception " + ex.Message;
            }

            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }


        string? urlText;
        public string? UrlText
        {
            get => urlText;
            set
            {
                urlText = value;
            }
        }


        /// <summary>
        /// The default category, g[4912], is also the third of the five Categories options.
        /// </summary>
        string? categoryText = raldaDex.g[4912];
        List<string> DownloadData = new List<string>();
        public ObservableCollection<string>? Categories { get; set; } = new ObservableCollection<string>() { raldaDex.g[6153], raldaDex.g[6154], raldaDex.g[4912], raldaDex.g[6155], raldaDex.g[6156] };
        public string? CategoryText
        {
            get => categoryText;
            set
            {
                categoryText = value;
            }
        }





        string? localeText = raldaDex.g[6157];
        public string? LocaleText
        {
            get => localeText;
            set
            {
                localeText = value;
            }
        }


        string? strategyText = raldaDex.g[4311];
        /// <summary>
        /// There are two strategy options, and the default is the first one.
        /// </summary>
        public ObservableCollection<string>? Strategies { get; set; } = new ObservableCollection<string>() { raldaDex.g[4311], raldaDex.g[4310] };
        public string? StrategyText
        {
            get => strategyText;
            set
            {
                strategyText = value;
            }
        }

    }
}
