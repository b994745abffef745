/*
 * Restores a report dialog's state from a list of setting lines and exposes it as bindable
 * properties that raise PropertyChanged. OnInitialized finds a stored entry in aeCore.OpenPopups
 * and takes its lines into AekJw2g. Aeqy4yy then reads account, report, item lists, time frame,
 * parameters and source files through the lookup helpers at the end, which all match lines
 * beginning with Ae8b8qJ9v + key + "=". The time properties switch their section on unless IsBusy
 * is set. Dropdown close handlers poll for up to a second for the picked item before acting, and
 * Aeq8xv9y gathers a request's outcome in the shared AeQz9vQ dictionary.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.zaldeTix;

public partial class Reports : ComponentBase
{
    #region Properties & Data

    [Inject] private NavigationManager nm { get; set; }
    [Inject] private SfDialogService DialogService { get; set; }
    /// <summary>
    /// Raises PropertyChanged on every set, even when the value is unchanged. While it is true, the
    /// time setters below do not switch their section on.
    /// </summary>
    internal bool IsBusy
    {
        get => Ae3vzKW;
        set { Ae3vzKW = value; OnPropertyChanged(); }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so setters can call this with no
    /// argument. A null name raises nothing.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        if(propertyName is not null) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Initialization

    protected override void OnInitialized()
    {
        // The lookup key is the page's path relative to the base URI, with the base replaced by a
        // fixed prefix. Two pages with the same relative path share one entry in aeCore.OpenPopups.
        AevgX1x = nm.Uri.Replace(nm.BaseUri, aeCore.g[59]);
        // With no stored entry, AekJw2g and Aev7xg5y keep whatever they held, so the lookup
        // helpers read those lines.
        if(aeCore.OpenPopups.ContainsKey(AevgX1x))
        {
            Aev7xg5y = aeCore.OpenPopups[AevgX1x];
            AekJw2g = Aev7xg5y.AekJw2g;
        }
    }

    #endregion Initialization


    #region Login controls
    /// <summary>
    /// Restores the dialog from saved setting lines. It stops before touching any state if cts is
    /// already cancelled.
    /// </summary>
    internal async Task Aeqy4yy(List<string> settings, CancellationTokenSource cts)
    {
        if(cts.IsCancellationRequested) return;
        // Get the data for the dialog
        if(settings is null)
        {
            // A null list becomes empty, so every lookup finds nothing and returns null, an empty
            // list, false or DateTime.Now.
            AekJw2g = new List<string>();
        }
        else
        {
            AekJw2g = settings;
        }
        // Get the version
        Ae8xJyw = Ae0jkW5x(aeCore.g[4897]);
        // Errors inside this block become a "!Exception" text in AeJVBq, but only when AeJVBq
        // already holds a value.
        try
        {
            Aek3b3vG = Ae0jkW5x(aeCore.g[787]);
            if(!string.IsNullOrEmpty(Aek3b3vG))        // No else, just go with the defaults
            {
                // A leading '*' marks the default account. Its display text is fixed and the real
                // value comes from YouTubeAccounts instead of the saved string.
                if(Aek3b3vG.StartsWith('*'))
                {
                    // Default Account
                    Aeq4xqj = null;
                    Aej2yg9q = "* Default Account";
                    Aek3b3vG = YouTubeAccounts.GetDefault();
                }
                else if(Ae5jy8zQ(aeCore.g[1298]))
                {
                    Aeq4xqj = null;
                    AexzKv = Aek3b3vG;
                    Aek3b3vG = await Aev7xg5y.ResolveInput(AexzKv, cts);
                }
                else if(AejW5z7y.Contains(Aek3b3vG))
                {
                    Aeq0k1g3z = Aek3b3vG;
                }
                else if(AejW5z7y.Contains("*" + Aek3b3vG))
                {
                    Aeq0k1g3z = "*" + Aek3b3vG;
                }
                else
                {
                    // An unknown account clears the list selection and shows the raw text instead.
                    Aeq4xqj = null;
                    AexzKv = Aek3b3vG;
                }
            }
            // Assigning Ae7q6qkX starts Ae8qWzZ without waiting when the value changes. The
            // explicit await then runs it again and waits for it.
            string report = Ae0jkW5x(aeCore.g[1305]);
            if(!string.IsNullOrEmpty(report))            // No else, just go with the default
            {
                Ae7q6qkX = report;
                await Ae8qWzZ();
            }

            // Now for the initial values
            AeW0bB.Clear();
            Ae1y0kk.Clear();
            // Default items are kept in their default order and each matched key is removed, so
            // the leftover keys are unknown ones. Example: saved [a, x] with defaults [a, b] adds
            // a, then appends a new item x to all three lists. A key saved twice matches once, and
            // its second copy is appended as a new item.
            List<string> savedKeys = Aej2yZ9z(aeCore.g[3603]);
            foreach(Item item in Aek0bB)
            {
                if(savedKeys.Contains(item.Key))
                {
                    AeW0bB.Add(item);
                    Ae1y0kk.Add(item);
                    savedKeys.Remove(item.Key);
                }
            }
            foreach(string itemKey in savedKeys)  // Add any that are not in the default list
            {
                Item item = new(itemKey, aeCore.Aeq4kxy(itemKey));
                Aek0bB.Add(item);
                AeW0bB.Add(item);
                Ae1y0kk.Add(item);
            }
            AeQjB3z.Clear();
            // Ae1y0kk is not cleared again here, so it ends up holding items from both groups.
            List<string> otherKeys = Aej2yZ9z(aeCore.g[2118]);
            foreach(Item item in AeYxv)
            {
                if(otherKeys.Contains(item.Key))
                {
                    AeQjB3z.Add(item);
                    Ae1y0kk.Add(item);
                    otherKeys.Remove(item.Key);
                }
            }
            foreach(string itemKey in otherKeys)  // Add any that are not in the default list
            {
                Item item = new(itemKey, aeCore.Aeq4kxy(itemKey));
                AeYxv.Add(item);
                AeQjB3z.Add(item);
                Ae1y0kk.Add(item);
            }

            // Set the time frame
            string idList = Ae0jkW5x(aeCore.g[1314]);
            // A saved ID list selects mode 0 and skips every time setting. Otherwise mode 1 is
            // used and the start and end options are read.
            if(!string.IsNullOrEmpty(idList))
            {
                Ae7qbzJ = 0;
                Ae6kBV = idList;
            }
            else
            {
                // Get the default values
                Ae7qbzJ = 1;
                // Time options
                if(!string.IsNullOrEmpty(Ae0jkW5x(aeCore.g[870])))        // Relative start
                {
                    // When several start settings are present, later blocks overwrite Ae9j2vjg, so
                    // the dynamic start wins over the zone, and the zone wins over the date.
                    Aewj1q = true;
                    Ae9j2vjg = aeCore.g[870];
                    // A value that is not in yyyy-MM-dd form falls back to the current time.
                    DateTime startDate = AejbgG(aeCore.g[870]);
                    Ae9w7yg = startDate;
                }
                if(!string.IsNullOrEmpty(Ae0jkW5x(aeCore.g[871])))        // Relative start
                {
                    Aewj1q = true;
                    Ae9j2vjg = aeCore.g[871];
                    string startZone = Ae0jkW5x(aeCore.g[871]);
                    // A zone outside Ae5qzY4g is not applied, so AeX3gw keeps its previous value
                    // while the relative choice still points at the zone setting.
                    if(Ae5qzY4g.Contains(startZone)) AeX3gw = startZone;
                }
                string dynamicStart = Ae0jkW5x(aeCore.g[872]);
                // The second key is a fallback for the first, and both are filed under the first
                // key. Example: an empty g[872] with "x" under g[873] gives Ae6q7zqX "x" and
                // Ae9j2vjg g[872].
                if(string.IsNullOrEmpty(dynamicStart)) dynamicStart = Ae0jkW5x(aeCore.g[873]);
                if(!string.IsNullOrEmpty(dynamicStart))                          // Relative or fixed start
                {
                    Aewj1q = true;
                    Ae9j2vjg = aeCore.g[872];
                    Ae6q7zqX = dynamicStart;
                }
                string startTime = Ae0jkW5x(aeCore.g[882]);
                if(!string.IsNullOrEmpty(startTime))                          // Fixed start
                {
                    // Start
                    AeVX2z = true;
                    // The start date is read only when a start time exists, and the two are stored
                    // together.
                    AebwQ = Ae0jkW5x(aeCore.g[715]);
                    AexJk = startTime;
                }
                if(!string.IsNullOrEmpty(Ae0jkW5x(aeCore.g[875])))        // Relative end
                {
                    // The end side mirrors the start: date, then zone checked against Ae9qxw8b,
                    // then dynamic value, with the last present one setting AejG9y1v.
                    AeQzB5g = true;
                    AejG9y1v = aeCore.g[875];
                    DateTime endDate = AejbgG(aeCore.g[875]);
                    Ae5q3q4xk = endDate;
                }
                if(!string.IsNullOrEmpty(Ae0jkW5x(aeCore.g[876])))        // Relative end
                {
                    AeQzB5g = true;
                    AejG9y1v = aeCore.g[876];
                    string endZone = Ae0jkW5x(aeCore.g[876]);
                    if(Ae9qxw8b.Contains(endZone)) AeVkz = endZone;
                }
                string dynamicEnd = Ae0jkW5x(aeCore.g[877]);
                if(string.IsNullOrEmpty(dynamicEnd)) dynamicEnd = Ae0jkW5x(aeCore.g[878]);
                if(!string.IsNullOrEmpty(dynamicEnd))                          // Relative or fixed end
                {
                    AeQzB5g = true;
                    AejG9y1v = aeCore.g[877];
                    AeqJ6gQ = dynamicEnd;
                }
            }

            // Request Parameters
            foreach(string parameter in Aej2yZ9z(aeCore.g[1311]))
            {
                // Values are appended without clearing the list first, so a repeated call adds
                // them again. The same holds for the file list below.
                Ae7q5vyQ.Add(parameter);
            }
            // Source Control File
            Ae1q5jgK = Ae0jkW5x(aeCore.g[661]);
            AeQB1jZ = Ae0jkW5x(aeCore.g[3612]);
            foreach(string file in Aej2yZ9z(aeCore.g[3610]))
            {
                Ae4qg5b3k.Add(file);
            }
            return;
        }
        catch(Exception e)
        {
            // This is a catch-all for errors that get to this far
            if(AeJVBq is not null) AeJVBq = "!Exception " + e?.Message;
        }
    }

    /// <summary>
    /// Picks one of three texts by comparing AeJVBq with Ae0x6y4j6b and with the waiting marker.
    /// Any other value, null included, gives the third text.
    /// </summary>
    public string AekJB5v { get { if(AeJVBq == Ae0x6y4j6b) return aeCore.g[4834]; else if(AeJVBq == "...WAITING FOR MAIN WINDOW ACTION...") return aeCore.g[4835]; else return aeCore.g[4836]; } }

    /// <summary>
    /// Refills AejW5z7y from GetAccounts and returns the first account without its leading '*', or
    /// null when there are none. Example: ["*a", "b"] keeps "*a" in the list and returns "a".
    /// </summary>
    private string Aeq8gy0y()
    {
        AejW5z7y.Clear();
        List<string> accounts = YouTubeAccounts.GetAccounts();
        foreach(string s in accounts)
        {
            AejW5z7y.Add(s);
        }
        if(accounts.Count > 0)
        {
            if(accounts[0].StartsWith('*')) return accounts[0].Substring(1);
            return accounts[0];
        }
        return null;
    }


    #endregion

    #region Parameters

    /// <summary>
    /// Raises a notification only on a real change. Writes straight to Aeq4xqj elsewhere bypass it.
    /// </summary>
    public string Aeq0k1g3z
    {
        get => Aeq4xqj;
        set { if(Aeq4xqj != value) { Aeq4xqj = value; OnPropertyChanged(); } }
    }
    /// <summary>
    /// Refreshes first, then forwards the picked value when the event carries one.
    /// </summary>
    private async Task AeGxQ(SelectEventArgs<string> args)
    {
        await Ae8qWzZ();

        if(args is not null && args.ItemData is not null) await AeE0q(args.ItemData);
    }

    public string AexzKv
    {
        get => Aej2yg9q;
        set { if(Aej2yg9q != value) { Aej2yg9q = value; OnPropertyChanged(); } }
    }

    /// <summary>
    /// An empty value changes nothing. A '*' value selects the default account, and any other value
    /// is shown as typed and resolved through Aev7xg5y. The backing fields are written directly, so
    /// no notification is raised here.
    /// </summary>
    private async Task Ae5jZB5q(string value, CancellationTokenSource cts)
    {
        if(cts.IsCancellationRequested) return;
        try
        {
            if(!string.IsNullOrEmpty(value))
            {
                Aeq4xqj = null;
                if(value.StartsWith('*'))
                {
                    // Default Account
                    Aej2yg9q = "* Default Account";
                    Aek3b3vG = YouTubeAccounts.GetDefault();
                    return;
                }
                Aej2yg9q = value;
                Aek3b3vG = await Aev7xg5y.ResolveInput(value, cts);
            }
        }
        catch(Exception e)
        {
            if(AeJVBq is not null) AeJVBq = "!Exception " + e?.Message;
        }
    }

    /// <summary>
    /// The setter starts Ae8qWzZ on a change but raises no PropertyChanged.
    /// </summary>
    public string Ae7q6qkX
    {
        get => Ae7g7j1q;
        set { if(Ae7g7j1q != value) { Ae7g7j1q = value; Ae8qWzZ(); } }
    }
    public bool AeqQz4b { get; set; }
    public string Aey9vv
    {
        get => AevGy;
        set { if(AevGy != value) { AevGy = value; OnPropertyChanged(); } }
    }
    public string AeQgX1y
    {
        get => AeQbbQ;
        set { if(AeQbbQ != value) { AeQbbQ = value; OnPropertyChanged(); } }
    }
    /// <summary>
    /// Only records the pick. Ae7kzQ applies it once the popup has closed.
    /// </summary>
    private void AeW1x(SelectEventArgs<Item> args)
    {
        if(args is null) return;
        Ae8v4g = args.ItemData;
    }

    /// <summary>
    /// Once the wait ends, Ae8qWzZ runs again when Aey9vv equals g[4033], whether or not a new item
    /// was applied.
    /// </summary>
    async Task Ae7kzQ(ClosedEventArgs args)
    {
        // This happens before the underlying variable is set, so we have to wait...
        await Task.Run(Wait);

        if(Aey9vv == aeCore.g[4033])
        {
            Ae8qWzZ();
        }

        async Task Wait()
        {
            // Run until something changes (up to 1 second)
            for(int i = 0; i < 10; ++i)
            {
                await Task.Delay(100);
                if(Ae8v4g is not null)
                {
                    // Picking the current item or the last line applies nothing.
                    if(AeQgX1y == Ae8v4g.Key) break; // The selection was unchanged
                    else if(Ae8v4g.Key == aeCore.g[3736]) break;     // The last line
                    else
                    {
                        // Writes the backing fields directly, so no notification is raised.
                        // Clearing Ae8v4g keeps a later close from applying the same pick twice.
                        // If no pick arrives within ten 100 ms tries, nothing is applied.
                        AeQbbQ = Ae8v4g.Key; AeJjWV = Ae8v4g.Value;
                        Ae8v4g = null;

                        AeOg_w.Ae8qWzZ();
                        break;
                    }
                }
            }
        }
    }

    public string[] Ae6jQV { get; set; }
    /// <summary>
    /// Builds a fixed first item followed by one item for each entry in Ae6jQV. Example: ["r1"]
    /// gives two items. A null array gives an empty list, after AejD4y_f has already run.
    /// </summary>
    private async Task<List<Item>> Ae1j5q2j()
    {
        AejD4y_f();
        List<Item> items = new();
        if(Ae6jQV is null) return items;

        items.Add(new Item(aeCore.g[5248], aeCore.g[5249]));
        foreach(string s in Ae6jQV)
        {
            // The value joins fixed parts with aeCore.URI between each part and ends with the
            // entry itself.
            items.Add(new Item(s, aeCore.g[4045] + aeCore.URI + aeCore.g[5250] + aeCore.URI + aeCore.g[5251] + aeCore.URI + aeCore.g[5252] + s));
        }
        return items;
    }

    private void Ae0qBK(SelectEventArgs<Item> args)
    {
        if(args is null) return;
        AeQ5j4z = args.ItemData;
    }

    /// <summary>
    /// After the wait, AeC8x2b runs unless AeyeQz equals one of three excluded values.
    /// </summary>
    async Task AebjY(ClosedEventArgs args)
    {
        // This happens before the underlying variable is set, so we have to wait...
        await Task.Run(Wait);

        if(AeyeQz != aeCore.g[4044] && AeyeQz != aeCore.g[4041] && AeyeQz != aeCore.g[4039])
        {
            await AeC8x2b(aeCore.g[569]);
        }

        async Task Wait()
        {
            // Run until something changes (up to 1 second)
            for(int i = 0; i < 10; ++i)
            {
                await Task.Delay(100);
                if(AeQ5j4z is not null)
                {
                    if(AeyeQz == AeQ5j4z.Key) break; // The selection was unchanged
                    else if(AeQ5j4z.Key == aeCore.g[6288]) break;     // The last line
                    else if(AeQ5j4z.Key == aeCore.g[5300]) break;
                    else
                    {
                        AeyeQz = AeQ5j4z.Key; AeeEQx = AeQ5j4z.Value;
                        AeQ5j4z = null;

                        await AeC8x2b(aeCore.g[569]);
                        break;
                    }
                }
            }
        }
    }

    public string[] Ae3k8qx { get; set; }
    /// <summary>
    /// Starts with one fixed item. Each source file that passes the filters adds three items: the
    /// file, the file prefixed with aeCore.ParameterList, and a sibling name ending in g[4965]. A
    /// null Ae3k8qx yields only the fixed item.
    /// </summary>
    private async Task<List<Item>> Aek0qQ()
    {
        List<Item> items = new();
        items.Add(new Item(aeCore.g[2103], aeCore.AejeQg));

        // Source Files
        if(Ae3k8qx is not null)
        {
            foreach(string s in Ae3k8qx)
            {
                // Skips the g[4967] entry, with or without its '*' marker, and names matching one
                // excluded suffix or two excluded prefixes.
                if(s == aeCore.g[4967] || s == "*" + aeCore.g[4967]) continue;
                if(s.EndsWith(aeCore.g[5263])) continue;
                if(s.StartsWith(aeCore.g[5264])) continue;
                if(s.StartsWith(aeCore.g[5265])) continue;

                items.Add(new Item(s, aeCore.g[4045] + aeCore.URI + aeCore.g[5250] + aeCore.URI + aeCore.g[5251] + aeCore.URI + aeCore.g[4042] + s));
                items.Add(new Item(aeCore.ParameterList + s, aeCore.g[4045] + aeCore.URI + aeCore.g[5250] + aeCore.URI + aeCore.g[5251] + aeCore.URI + aeCore.g[4053] + s));

                // The folder
                string folder = Path.GetFileName(Path.GetDirectoryName(s));
                // The folder is shortened when the directory path is more than three characters
                // longer than its last folder name. Example: "/xy/proj/f.cs" has an 8-character
                // directory and a 4-character folder, giving ".../proj". "/x/proj/f.cs" differs by
                // only 3 and stays "proj".
                if(Path.GetDirectoryName(s).Length - folder.Length > 3) folder = "..." + Path.DirectorySeparatorChar + folder;
                // The key keeps the full directory, while the display text uses the shortened
                // folder after g[2103] and aeCore.OpenDelimiter.
                items.Add(new Item(Path.GetDirectoryName(s) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(s) + aeCore.g[4965],
                    $"{aeCore.g[2103]}{aeCore.OpenDelimiter}{folder}{Path.DirectorySeparatorChar}{Path.GetFileNameWithoutExtension(s)}{aeCore.g[4965]}"));
            }
        }
        return items;
    }

    /// <summary>
    /// Replaces everything Aeqy4yy put into Ae1y0kk with the report items followed by the source
    /// items.
    /// </summary>
    private async Task Aeq2kkX()
    {
        List<Item> reportItems = await Ae1j5q2j();
        List<Item> sourceItems = await Aek0qQ();

        Ae1y0kk.Clear();
        foreach(Item item in reportItems)
        {
            Ae1y0kk.Add(item);
        }
        foreach(Item item in sourceItems)
        {
            Ae1y0kk.Add(item);
        }
    }

    #endregion Parameters

    /// <summary>
    /// Aeqy4yy sets 1 when time settings are used instead of an ID list.
    /// </summary>
    private int Ae7qbzJ             // 0 ID list
    { get; set; }

    #region ID Limitations

    /// <summary>
    /// Notifies on every set, even when the value is unchanged.
    /// </summary>
    public bool AeqY5z8w
    {
        get => Ae6qk9bv;
        set
        {
            Ae6qk9bv = value; OnPropertyChanged();
        }
    }

    #endregion ID Limitations

    #region Time

    /// <summary>
    /// The three section flags are kept from all being on through these setters. Turning Aewj1q on
    /// while the other two are on clears AeVX2z, and turning on either of the others in that state
    /// clears Aewj1q. Example: with start and end both on, checking Aewj1q unchecks AeVX2z.
    /// </summary>
    public bool Aewj1q
    {
        get => AebW3b;
        set
        {
            AebW3b = value;
            OnPropertyChanged();
            if(value && AeVX2z && AeQzB5g) AeVX2z = false;
        }
    }


    public bool AeVX2z
    {
        get => AeK8xJ;
        set
        {
            AeK8xJ = value; OnPropertyChanged();
            if(value && Aewj1q && AeQzB5g) Aewj1q = false;
        }
    }

    public bool AeQzB5g
    {
        get => Ae1g6zv;
        set
        {
            Ae1g6zv = value; OnPropertyChanged();
            if(value && Aewj1q && AeVX2z) Aewj1q = false;
        }
    }


    public string Ae6kBV                        // ID
    {
        get => AeXBv;
        set
        {
            AeXBv = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Outside IsBusy this also checks Aewj1q, which can in turn uncheck AeVX2z through the rule
    /// above.
    /// </summary>
    public string Ae9j2vjg                     // Relative
    {
        get => Ae0jjq0k;
        set { Ae0jjq0k = value; OnPropertyChanged(); if(!IsBusy) Aewj1q = true; }
    }

    /// <summary>
    /// Choosing a date chains outward. It sets the relative choice to g[870], and that setter then
    /// checks Aewj1q.
    /// </summary>
    public DateTime Ae9w7yg                  // Date & Time
    {
        get => AeYZX;
        set { AeYZX = value; OnPropertyChanged(); if(!IsBusy) Ae9j2vjg = aeCore.g[870]; }
    }

    /// <summary>
    /// An empty zone does not switch the relative choice, so clearing the box leaves the current
    /// choice alone.
    /// </summary>
    public string AeX3gw               // Timezone
    {
        get => AexZZ;
        set { AexZZ = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) Ae9j2vjg = aeCore.g[871]; }
    }

    public string Ae6q7zqX                 // Dynamic
    {
        get => Aewz7y;
        set { Aewz7y = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) Ae9j2vjg = aeCore.g[872]; }
    }

    /// <summary>
    /// A non-empty start date or time checks AeVX2z, which can uncheck Aewj1q when the end is also
    /// on.
    /// </summary>
    public string AebwQ                      // Start date
    {
        get => AevJ5q;
        set { AevJ5q = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) AeVX2z = true; }
    }

    public string AexJk              // Start time
    {
        get => Aej2xG;
        set { Aej2xG = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) AeVX2z = true; }
    }

    /// <summary>
    /// Mirrors the start's relative choice: outside IsBusy, setting it checks AeQzB5g.
    /// </summary>
    public string AejG9y1v                      // Relative
    {
        get => Ae0jV8gj;
        set { Ae0jV8gj = value; OnPropertyChanged(); if(!IsBusy) AeQzB5g = true; }
    }

    public DateTime Ae5q3q4xk                  // Date & Time
    {
        get => AeGq5g;
        set { AeGq5g = value; OnPropertyChanged(); if(!IsBusy) AejG9y1v = aeCore.g[875]; }
    }

    public string AeVkz               // Timezone
    {
        get => Aekxw;
        set { Aekxw = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) AejG9y1v = aeCore.g[876]; }
    }

    public string AeqJ6gQ               // Dynamic
    {
        get => Aeq8zkx;
        set { Aeq8zkx = value; OnPropertyChanged(); if(!IsBusy && !string.IsNullOrEmpty(value)) AejG9y1v = aeCore.g[877]; }
    }
    #endregion Time

    #region Options

    public string Aek8z3j                // Select Source Files
    {
        get => AeXZX;
        set { if(AeXZX != value) { AeXZX = value; OnPropertyChanged(); } }
    }

    private string AeqKv2v { get; set; }

    private string AeQjGx { get; set; }

    public string AeXjW        // File Name
    {
        get => AejkJ;
        set { if(AejkJ != value) { AejkJ = value; OnPropertyChanged(); } }
    }

    public bool Ae3qzqV                          // Pause
    {
        get => Aewzg;
        set { if(Aewzg != value) { Aewzg = value; OnPropertyChanged(); } }
    }

    private string Ae3vkj { get; set; }

    private string[] Ae6v3bq { get; set; }


    #endregion Options

    #region Navigation Menu

    public string Aeqw6jj
    {
        get => AeqKW5q;
        set { AeqKW5q = value; OnPropertyChanged(); }
    }

    public string[] Ae9v5b6z
    {
        get => Ae9kK9x;
        set { Ae9kK9x = value; OnPropertyChanged(); }
    }

    public string Ae1q5jgK
    {
        get => Aeqz3kk;
        set { Aeqz3kk = value; OnPropertyChanged(); }
    }

    public string AeQB1jZ
    {
        get => Aeq7x4v0x;
        set { if(Aeq7x4v0x != value) { Aeq7x4v0x = value; OnPropertyChanged(); } }
    }

    public string Ae7j0z7b
    {
        get => AeqV4x;
        set { if(AeqV4x != value) { AeqV4x = value; OnPropertyChanged(); } }
    }

    public string[] AeybQ
    {
        get => AevGw;
        set { AevGw = value; OnPropertyChanged(); }
    }

    #endregion Navigation Menu

    #region Request

    /// <summary>
    /// Aeq8xv9y holds this true while Ae1qKw1w runs and sets it false again afterwards.
    /// </summary>
    public bool AeQXvB
    {
        get => AeQqbQ;
        set { if(value != AeQqbQ) { AeQqbQ = value; OnPropertyChanged(); } }
    }

    private string Aeyg
    {
        get => AevY;
        set { if(value != AevY) { AevY = value; OnPropertyChanged(); } }
    }

    private string AeJJx4j
    {
        get => AeJzJ1g;
        set { if(value != AeJzJ1g) { AeJzJ1g = value; OnPropertyChanged(); } }
    }

    private bool Ae3x2qj
    {
        get => Aejx8z;
        set { if(value != Aejx8z) { Aejx8z = value; OnPropertyChanged(); } }
    }

    private string AeXYG
    {
        get => Aej0gQ;
        set { if(value != Aej0gQ) { Aej0gQ = value; OnPropertyChanged(); } }
    }

    private string AeW5z
    {
        get => Aev9w;
        set { if(value != Aev9w) { Aev9w = value; OnPropertyChanged(); } }
    }

    private bool AeX1qx
    {
        get => AejXQ;
        set { if(value != AejXQ) { AejXQ = value; OnPropertyChanged(); } }
    }

    /// <summary>
    /// Results go into the shared AeQz9vQ, which is cleared at the start and returned as the same
    /// instance, so a later call empties what an earlier caller holds. A null or cancelled cts
    /// returns it empty.
    /// </summary>
    private async Task<Dictionary<string, string>> Aeq8xv9y(string account, string filter, CancellationTokenSource cts)
    {
        AeQz9vQ.Clear();
        if(cts is null || cts.IsCancellationRequested) return AeQz9vQ;

        Dictionary<string, string> request = YouTubeAccounts.PrepareAuthorizationRequest();
        // If either of the two required request keys is missing, a single status entry under g[46]
        // is returned and nothing is sent.
        if(!request.ContainsKey(aeCore.g[45]) || !request.ContainsKey(aeCore.g[38]))
        {
            AeQz9vQ.Add(aeCore.g[46], aeCore.g[4890]);
            AeQXvB = false;
            return AeQz9vQ;
        }
        // Drops the marker that tags the default account in the account list.
        if(account is not null && account.StartsWith('*')) account = account.Substring(1);
        if(!string.IsNullOrEmpty(filter))
        {
            // The filter is appended to the existing value, URL-encoded with YouTubeAccounts's setting. An
            // empty filter leaves the value untouched.
            request[aeCore.g[45]] = request[aeCore.g[45]] + aeCore.g[4891] + aeCore.UrlEncode(filter, YouTubeAccounts.UrlEncodeFlag);
        }
        try
        {
            AeQXvB = true;
            await Ae1qKw1w(request, account, filter, cts);
        }
        catch(Exception e)
        {
            AeQz9vQ.Clear();
            AeQz9vQ.Add(aeCore.g[46], "!Exception " + aeCore.g[3932] + aeCore.MessageSeparator + e?.Message);
        }
        // Errors and this fallback share the g[46] key. Once the early checks pass, the result
        // always holds at least one entry.
        if(AeQz9vQ.Count == 0) AeQz9vQ.Add(aeCore.g[46], aeCore.g[47]);
        AeQXvB = false;
        return AeQz9vQ;
    }

    #endregion Request

    #region Settings

    /// <summary>
    /// Succeeds when any line starts with Ae8b8qJ9v + key + "=", whatever its value. Including the
    /// '=' keeps key "ab" from matching a line for "abc".
    /// </summary>
    internal bool Ae1j8jGZ(string key)
    {
        foreach(string line in AekJw2g)
        {
            if(!string.IsNullOrEmpty(line) && line.StartsWith(Ae8b8qJ9v + key + "=")) return true;
        }
        return false;
    }

    /// <summary>
    /// Only the first matching line counts, and it is true only when that line ends with g[171]. A
    /// missing key gives false.
    /// </summary>
    internal bool Ae5jy8zQ(string key)
    {
        foreach(string line in AekJw2g)
        {
            if(!string.IsNullOrEmpty(line) && line.StartsWith(Ae8b8qJ9v + key + "="))
            {
                if(line.EndsWith(aeCore.g[171])) return true;
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the text after the first '=' of the first matching line, or null when none matches.
    /// Example: prefix "p.", key "k" and line "p.k=a=b" give "a=b".
    /// </summary>
    internal string Ae0jkW5x(string key)
    {
        foreach(string line in AekJw2g)
        {
            if(!string.IsNullOrEmpty(line) && line.StartsWith(Ae8b8qJ9v + key + "="))
            {
                return line.Substring(line.IndexOf('=') + 1);
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every matching line's value in file order and keeps duplicates. It returns an empty
    /// list, not null, when none match.
    /// </summary>
    internal List<string> Aej2yZ9z(string key)
    {
        List<string> values = new();
        foreach(string line in AekJw2g)
        {
            if(!string.IsNullOrEmpty(line) && line.StartsWith(Ae8b8qJ9v + key + "="))
            {
                values.Add(line.Substring(line.IndexOf('=') + 1));
            }
        }
        return values;
    }

    /// <summary>
    /// The first matching line is parsed exactly as yyyy-MM-dd with the invariant culture, giving
    /// midnight of that date. A failed parse leaves the out value at DateTime.MinValue, so the
    /// current time is restored. A missing key also gives the current time.
    /// </summary>
    internal DateTime AejbgG(string key)
    {
        DateTime date = DateTime.Now;
        foreach(string line in AekJw2g)
        {
            if(!string.IsNullOrEmpty(line) && line.StartsWith(Ae8b8qJ9v + key + "="))
            {
                if(DateTime.TryParseExact(line.Substring(line.IndexOf('=') + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) break;
                date = DateTime.Now;
                break;
            }
        }
        return date;
    }

    #endregion Settings

    /// <summary>
    /// Filled by Aeqy4yy from the g[4897] setting, outside its error handling.
    /// </summary>
    private string Ae8xJyw { get; set; }
}
