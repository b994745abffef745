using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace PririTia.dorviRio
{
    /// <summary>
    /// State of the Business Profile performance report page that nothing declares (filling not finished: README,
    /// "Google report pages"): the fields behind the code-behind's properties, the host window
    /// and its settings lines, the status line and the saved accounts. The page's other pieces
    /// name these under the same names in zaldeTix/Reports.2.razor.cs and
    /// dorviRio/PerformanceReport.2.razor.cs (one code-behind template).
    /// </summary>
    public partial class PerformanceReport
    {
        #region Fields behind the page's properties
        private string Ae0jV8gj;
        private string Ae0jjq0k;
        private bool Ae1g6zv;
        private bool Ae3vzKW;
        private string Ae5q6qy6y;
        private string Ae7jW4zx;
        private string Ae9q7bVw;
        private DateTime? AeGq5g;
        private string AeJzJ1g;
        private bool AeK8xJ;
        private string AeQXq6y;
        private bool AeQqbQ;
        private string AeXBv;
        private DateTime? AeYZX;
        private bool AebW3b;
        private string Aej0gQ;
        private string Aej2xG;
        private string Aej2yg9q;
        private bool AejXQ;
        private bool Aejx8z;
        private string Aekxw;
        private string Aeq0ky3b;
        private string Aeq4xqj;
        private string AeqXxB;
        private string Aev9w;
        private string AevJ5q;
        private string AevY;
        private string AexZZ;
        #endregion

        /// <summary>The page's host window and its key (the page address).</summary>
        private PopupWindow Aev7xg5y;
        private string AevgX1x;

        /// <summary>The settings lines the page reads ("set name=value"), from the host window or the account store.</summary>
        private List<string> AekJw2g = new List<string>();

        /// <summary>Prefix of a settings line, as the other pages' readers use it.</summary>
        private const string Ae8b8qJ9v = "set ";

        /// <summary>Result of a login: account name, tokens, or an error under g[46].</summary>
        internal Dictionary<string, string> AeQz9vQ = new Dictionary<string, string>();

        /// <summary>The account the settings name (a name, or the stored default account).</summary>
        private string Aek3b3vG;

        /// <summary>Saved accounts (the default one marked with '*').</summary>
        private ObservableCollection<string> AejW5z7y = new ObservableCollection<string>();
    }
}
