/*
 * Holds the filter, date-range and option state behind a search-analytics Blazor component, and
 * reads step arguments and runs an authorization request for it. Most setters raise
 * OnPropertyChanged and then cascade into other properties. Setting a date or text field switches
 * a mode string or turns on a range flag, but only while IsBusy is false, so bulk assignments made
 * while busy skip those cascades. Paired string properties tie a selector to a detail value: a
 * non-empty detail moves the selector, and moving the selector away clears the detail. Aeqk4q0w
 * builds a query from SearchConsoleAccounts, runs Aeqv4v1x and returns the shared LoginResult
 * dictionary, while the *Value helpers look up prefixed name=value tokens in StepLines.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeCore;

namespace PririTia.alleLix;

public partial class SearchAnalytics : ComponentBase
{
    /// <summary>
    /// Both services are supplied by Blazor dependency injection when the component is created;
    /// nothing in this class assigns them.
    /// </summary>
    [Inject]
    SfDialogService DialogService { get; set; }
    [Inject]
    NavigationManager nm { get; set; }

    public bool Ae3gWZ
    {
        get { return Aew6jg; }
        set { Aew6jg = value; OnPropertyChanged("Ae3gWZ"); }
    }

    /// <summary>
    /// AeW9v1v, AeV5vw and Ae2qq8qy form a group in which, through these setters, turning one on
    /// while the other two are already on switches one of them off, so at most two stay true.
    /// </summary>
    public bool AeW9v1v
    {
        get { return useStart; }
        set
        {
            useStart = value;
            OnPropertyChanged("AeW9v1v");
            // With AeV5vw and Ae2qq8qy both true, setting this true clears AeV5vw; that nested
            // call passes false, so it does not cascade back here.
            if (value && AeV5vw && Ae2qq8qy) AeV5vw = false;
        }
    }

    public bool AeV5vw
    {
        get { return useDuration; }
        set
        {
            useDuration = value;
            OnPropertyChanged("AeV5vw");
            // Here the flag dropped is AeW9v1v, not Ae2qq8qy.
            if (value && AeW9v1v && Ae2qq8qy) AeW9v1v = false;
        }
    }

    public bool Ae2qq8qy
    {
        get { return useEnd; }
        set
        {
            useEnd = value;
            OnPropertyChanged("Ae2qq8qy");
            // AeW9v1v is dropped again, so whenever AeV5vw or Ae2qq8qy is the last one turned on,
            // AeW9v1v is the one that gives way.
            if (value && AeW9v1v && AeV5vw) AeW9v1v = false;
        }
    }

    public string Ae3kGQ
    {
        get { return presetRange; }
        set { presetRange = value; OnPropertyChanged("Ae3kGQ"); }
    }

    public string AeJB6x1x
    {
        get { return startMode; }
        set
        {
            startMode = value;
            OnPropertyChanged("AeJB6x1x");
            // Choosing any start mode also enables AeW9v1v, which may in turn switch off AeV5vw
            // under the group rule above.
            if (!IsBusy) AeW9v1v = true;
        }
    }

    public DateTime AegQK
    {
        get { return startOnDate; }
        set
        {
            startOnDate = value;
            OnPropertyChanged("AegQK");
            // One edit ripples through three setters: the date picks a fixed mode string, and that
            // mode setter then enables AeW9v1v.
            if (!IsBusy) AeJB6x1x = raldaDex.g[949];
        }
    }

    public string AekQG
    {
        get { return AeXQK; }
        set
        {
            AeXQK = value;
            OnPropertyChanged("AekQG");
            // A value containing raldaDex.g[6185] sets AeqY7yB to true even while IsBusy; this
            // setter never sets it back to false.
            if (value.Contains(raldaDex.g[6185])) AeqY7yB = true;
            if (!IsBusy) AeJB6x1x = raldaDex.g[950];
        }
    }

    public string AeQzv2q
    {
        get { return AeWxW; }
        set
        {
            AeWxW = value;
            OnPropertyChanged("AeQzv2q");
            // Null or empty input leaves the mode unchanged, so clearing this field does not undo
            // an earlier mode switch.
            if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeJB6x1x = raldaDex.g[951];
        }
    }

    public string Aey3q0z
    {
        get { return Ae9vKW; }
        set
        {
            Ae9vKW = value;
            OnPropertyChanged("Aey3q0z");
            // A non-empty value in either duration field turns on AeV5vw, which drops AeW9v1v when
            // Ae2qq8qy is also on.
            if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeV5vw = true;
        }
    }

    public string Ae8xK4q
    {
        get { return Ae8jVQ; }
        set
        {
            Ae8jVQ = value;
            OnPropertyChanged("Ae8xK4q");
            if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeV5vw = true;
        }
    }

    public string AeXzGW
    {
        get { return Ae5jYZJ; }
        set
        {
            Ae5jYZJ = value;
            OnPropertyChanged("AeXzGW");
            if (value.Contains(raldaDex.g[6185])) AeqY7yB = true;
            // Unlike the start-side text setters, any non-busy assignment, even an empty string,
            // enables Ae2qq8qy.
            if (!IsBusy) Ae2qq8qy = true;
        }
    }

    public DateTime AeQqWx
    {
        get { return Ae2gvY; }
        set
        {
            Ae2gvY = value;
            OnPropertyChanged("AeQqWx");
            // The end date sets a fixed string into AeXzGW, whose setter then enables Ae2qq8qy.
            if (!IsBusy) AeXzGW = raldaDex.g[954];
        }
    }

    public string Aev6bg
    {
        get { return Ae8k5b5k; }
        set
        {
            Ae8k5b5k = value;
            OnPropertyChanged("Aev6bg");
            if (!IsBusy && System.String.IsNullOrEmpty(value) == false) AeXzGW = raldaDex.g[955];
        }
    }

    public string AeqX7kG
    {
        get { return Ae1q0zWb; }
        set
        {
            Ae1q0zWb = value;
            OnPropertyChanged("AeqX7kG");
            if (IsBusy == false && System.String.IsNullOrEmpty(value) == false) AeXzGW = raldaDex.g[956];
        }
    }

    public bool AeBKg
    {
        get { return Ae2vXX; }
        set { Ae2vXX = value; OnPropertyChanged("AeBKg"); }

    }

    public bool Aexxx
    {
        get { return AeJ1k3k; }
        set { AeJ1k3k = value; OnPropertyChanged("Aexxx"); }

    }

    public string AeqXXV
    {
        get { return Ae8q1zWk; }
        set { Ae8q1zWk = value; OnPropertyChanged("AeqXXV"); }
    }

    public string AeQbBJ
    {
        get { return AeQ0kZ1j; }
        set { AeQ0kZ1j = value; OnPropertyChanged("AeQbBJ"); }
    }

    public DateTime Aejg8x
    {
        get { return Aeq2g1b; }
        set
        {
            Aeq2g1b = value;
            OnPropertyChanged("Aejg8x");
            // Aejg8x and AeXy5v both drive AeqXXV, the date with raldaDex.g[666] and the text with
            // raldaDex.g[206]; Ae1kkV and Ae4vj1b drive AeQbBJ with the same two strings.
            if (IsBusy == false) AeqXXV = raldaDex.g[666];
        }
    }

    public string AeXy5v
    {
        get { return AeJ5bv; }
        // There is no null or empty check here, so even an empty assignment switches AeqXXV when
        // not busy.
        set { AeJ5bv = value; OnPropertyChanged("AeXy5v"); if (!IsBusy) AeqXXV = raldaDex.g[206]; }
    }

    public DateTime Ae1kkV
    {
        get { return AexJ2y; }
        set
        {
            AexJ2y = value;
            OnPropertyChanged("Ae1kkV");
            if (!IsBusy) AeQbBJ = raldaDex.g[666];
        }
    }

    public string Ae4vj1b
    {
        get { return AeX7gw; }
        set { AeX7gw = value; OnPropertyChanged("Ae4vj1b"); if (!IsBusy) AeQbBJ = raldaDex.g[206]; }
    }

    /// <summary>
    /// Null is turned into Aev3zYx, and choosing Aev3zYx clears the detail AeQ5vJQ; that nested
    /// null does not cascade back, because AeQ5vJQ only acts on non-empty values.
    /// </summary>
    public string Ae4k2jk
    {
        get { return AeXq5w; }
        set
        {
            if (value == null) value = Aev3zYx;
            if (value == Aev3zYx) AeQ5vJQ = null;

            AeXq5w = value;
            OnPropertyChanged("Ae4k2jk");
        }
    }

    public string AeQ5vJQ
    {
        get { return Ae9q0jX4z; }
        set
        {
            Ae9q0jX4z = value;
            OnPropertyChanged("AeQ5vJQ");
            // A detail entered while the selector still holds Aev3zYx moves the selector to
            // raldaDex.g[2991], so the detail is not left under the Aev3zYx choice.
            if (string.IsNullOrEmpty(value) == false && Ae4k2jk == Aev3zYx) Ae4k2jk = raldaDex.g[2991];
        }

    }

    /// <summary>
    /// This pair follows the same rules as Ae4k2jk and AeQ5vJQ.
    /// </summary>
    public string Ae2k5gK
    {
        get { return Ae1x6wg; }
        set
        {
            if (value == null) value = Aev3zYx;
            if (value == Aev3zYx) AeqB4w4k = null;

            Ae1x6wg = value;
            OnPropertyChanged("Ae2k5gK");
        }
    }

    public string AeqB4w4k
    {
        get { return AeQkQZ; }
        set
        {
            AeQkQZ = value;
            OnPropertyChanged("AeqB4w4k");
            if (!string.IsNullOrEmpty(value) && Ae2k5gK == Aev3zYx) Ae2k5gK = raldaDex.g[2991];
        }

    }

    /// <summary>
    /// In this second pattern, any selector value other than AeK1kJb clears the detail, and null is
    /// stored as is rather than replaced.
    /// </summary>
    public string Ae6j6y6w
    {
        get { return Ae3qgz; }
        set
        {
            if (value != AeK1kJb) AeqJZV = null;

            Ae3qgz = value;
            OnPropertyChanged("Ae6j6y6w");
        }
    }

    public string AeqJZV
    {
        get { return Ae8gbk; }
        set
        {
            Ae8gbk = value;
            OnPropertyChanged("AeqJZV");
            // A non-empty detail forces the selector to AeK1kJb; that nested set keeps the detail,
            // because its value equals AeK1kJb.
            if (!string.IsNullOrEmpty(value)) Ae6j6y6w = AeK1kJb;
        }
    }

    public string Aej4y3g
    {
        get { return Ae7q0gQ; }
        set
        {
            // Unlike Ae6j6y6w, null becomes Aev3zYx before the AeK1kJb check.
            if (value == null) value = Aev3zYx;
            if (value != AeK1kJb) Aeqjzb = null;

            Ae7q0gQ = value;
            OnPropertyChanged("Aej4y3g");
        }
    }

    public string Aeqjzb
    {
        get { return Ae4g3bV; }
        set
        {
            Ae4g3bV = value;
            OnPropertyChanged("Aeqjzb");
            if (!string.IsNullOrEmpty(value)) Aej4y3g = AeK1kJb;
        }
    }

    public string Ae8kGV
    {
        get { return AeXgz; }
        set
        {
            // Null becomes raldaDex.g[4281], and that default then goes through the same AeK1kJb
            // check as any other value.
            if (value == null) value = raldaDex.g[4281];
            if (value != AeK1kJb) AeQb5w7v = null;

            AeXgz = value;
            OnPropertyChanged("Ae8kGV");
        }
    }

    public string AeQb5w7v
    {
        get { return AeqKq1q; }
        set
        {
            AeqKq1q = value;
            OnPropertyChanged("AeQb5w7v");
            if (!string.IsNullOrEmpty(value)) Ae8kGV = AeK1kJb;
        }
    }

    public string Aeq0xX
    {
        get { return Aegw; }
        set
        {
            if (value != AeK1kJb) AeWj5x = null;

            Aegw = value;
            OnPropertyChanged("Aeq0xX");
        }
    }

    public string AeWj5x
    {
        get { return Aebx4x; }
        set
        {
            Aebx4x = value;
            OnPropertyChanged("AeWj5x");
            if (!string.IsNullOrEmpty(value)) Aeq0xX = AeK1kJb;
        }
    }

    /// <summary>
    /// Both lists get the same entries in the same order: Aev3zYx, then AeK1kJb, then one entry per
    /// CountryNames key. AeqX1jG does the same for AeVYQ and Ae1kg9b using SearchAppearanceNames. Items are rebuilt
    /// from the current dictionary on every call.
    /// </summary>
    private void AeQVzZ()
    {
        // Each list is cleared before refilling, so repeated calls do not pile up entries.
        AeWYY.Clear();
        AeWYY.Add(new Item(Aev3zYx, Aev3zYx));
        AeWYY.Add(new Item(AeK1kJb, AeK1kJb));
        // Entries follow the key order of CountryNames, and each item pairs a key with its
        // dictionary value.
        foreach (var key in Connector.CountryNames.Keys)
        {
            AeWYY.Add(new Item(key, Connector.CountryNames[key]));
        }
        AeY4y0z.Clear();
        AeY4y0z.Add(new Item(Aev3zYx, Aev3zYx));
        AeY4y0z.Add(new Item(AeK1kJb, AeK1kJb));
        foreach (var key in Connector.CountryNames.Keys)
        {
            AeY4y0z.Add(new Item(key, Connector.CountryNames[key]));
        }
    }
    private void AeqX1jG()
    {
        AeVYQ.Clear();
        AeVYQ.Add(new Item(Aev3zYx, Aev3zYx));
        AeVYQ.Add(new Item(AeK1kJb, AeK1kJb));
        // The same layout is built from SearchAppearanceNames, so both dropdown pairs start with
        // the two fixed entries.
        foreach (var key in Connector.SearchAppearanceNames.Keys)
        {
            AeVYQ.Add(new Item(key, Connector.SearchAppearanceNames[key]));
        }

        Ae1kg9b.Clear();
        Ae1kg9b.Add(new Item(Aev3zYx, Aev3zYx));
        Ae1kg9b.Add(new Item(AeK1kJb, AeK1kJb));
        foreach (var key in Connector.SearchAppearanceNames.Keys)
        {
            Ae1kg9b.Add(new Item(key, Connector.SearchAppearanceNames[key]));
        }
    }

    public string Ae2xY3y { get; set; }

    public string Ae5x9y8w { get; set; }

    /// <summary>
    /// This setter raises no OnPropertyChanged, unlike its neighbours, so a change made through it
    /// sends no notification.
    /// </summary>
    public bool AeVBZ
    {
        get { return AekvG; }
        set { AekvG = value; }
    }

    public bool Ae3jYz
    {
        get { return Aeq5wK; }
        set { Aeq5wK = value; OnPropertyChanged("Ae3jYz"); }
    }

    /// <summary>
    /// Same rules as Ae4k2jk: null maps to Aev3zYx, which clears Ae4qxvx.
    /// </summary>
    public string Ae5xKb
    {
        get { return Aejv3v; }
        set
        {
            if (value == null) value = Aev3zYx;
            if (value == Aev3zYx) Ae4qxvx = null;

            Aejv3v = value;
            OnPropertyChanged("Ae5xKb");
        }
    }

    public string Ae4qxvx
    {
        get { return Ae1q1z2w6w; }
        set
        {
            Ae1q1z2w6w = value;
            OnPropertyChanged("Ae4qxvx");
            // A non-empty Ae4qxvx under Aev3zYx moves Ae5xKb to raldaDex.g[2991].
            if (!string.IsNullOrEmpty(value) && Ae5xKb == Aev3zYx) Ae5xKb = raldaDex.g[2991];
        }
    }

    /// <summary>
    /// Same selector and detail rules as Ae5xKb and Ae4qxvx.
    /// </summary>
    public string Ae0k2j3v
    {
        get { return Ae2x7q5g; }
        set
        {
            if (value == null) value = Aev3zYx;
            if (value == Aev3zYx) Ae1qV8j1j = null;

            Ae2x7q5g = value;
            OnPropertyChanged("Ae0k2j3v");
        }
    }

    public string Ae1qV8j1j
    {
        get { return Ae3qjxq; }
        set
        {
            Ae3qjxq = value;
            OnPropertyChanged("Ae1qV8j1j");
            if (!string.IsNullOrEmpty(value) && Ae0k2j3v == Aev3zYx) Ae0k2j3v = raldaDex.g[2991];
        }
    }

    public string AeJqZ
    {
        get { return AeQvv; }
        set
        {
            // Same pattern as Ae6j6y6w: any value other than AeK1kJb, null included, clears
            // AeQZ3v5x.
            if (value != AeK1kJb) AeQZ3v5x = null;

            AeQvv = value;
            OnPropertyChanged("AeJqZ");
        }
    }

    public string AeQZ3v5x
    {
        get { return AeWKz; }
        set
        {
            AeWKz = value;
            OnPropertyChanged("AeQZ3v5x");
            if (!string.IsNullOrEmpty(value)) AeJqZ = AeK1kJb;
        }
    }

    public string AeJ7q1q
    {
        get { return AeQVb; }
        set
        {
            // Null becomes Aev3zYx first, so it also clears Ae3qZ2v8k.
            if (value == null) value = Aev3zYx;
            if (value != AeK1kJb) Ae3qZ2v8k = null;

            AeQVb = value;
            OnPropertyChanged("AeJ7q1q");
        }
    }

    public string Ae3qZ2v8k
    {
        get { return AeWKQ; }
        set
        {
            AeWKQ = value;
            OnPropertyChanged("Ae3qZ2v8k");
            if (!string.IsNullOrEmpty(value)) AeJ7q1q = AeK1kJb;
        }
    }

    public string Ae0kJb
    {
        get { return Ae4xj4z; }
        set
        {
            // Null becomes raldaDex.g[4281], as in Ae8kGV.
            if (value == null) value = raldaDex.g[4281];
            if (value != AeK1kJb) AeQ6vj6x = null;

            Ae4xj4z = value;
            OnPropertyChanged("Ae0kJb");
        }
    }

    public string AeQ6vj6x
    {
        get { return AeQ6jxj; }
        set
        {
            AeQ6jxj = value;
            OnPropertyChanged("AeQ6vj6x");
            if (!string.IsNullOrEmpty(value)) Ae0kJb = AeK1kJb;
        }
    }

    public string AeQZ9w
    {
        get { return AeWz; }
        set
        {
            // Mirrors Aeq0xX and AeWj5x.
            if (value != AeK1kJb) AeyqQ = null;

            AeWz = value;
            OnPropertyChanged("AeQZ9w");
        }
    }

    public string AeyqQ
    {
        get { return AeV1k3g; }
        set
        {
            AeV1k3g = value;
            OnPropertyChanged("AeyqQ");
            if (!string.IsNullOrEmpty(value)) AeQZ9w = AeK1kJb;
        }
    }

    public string Ae4qbWg
    {
        get { return AeqKQ6k; }
        // The equality guard means assigning the current string, compared by value, raises no
        // notification.
        set { if (AeqKQ6k != value) { AeqKQ6k = value; OnPropertyChanged("Ae4qbWg"); } }
    }

    public string Aejqb
    {
        get { return Aeq2vg; }
        set { if (Aeq2vg != value) { Aeq2vg = value; OnPropertyChanged("Aejqb"); } }
    }

    public string[] AeYgj
    {
        get { return AeBXz; }
        // No equality check here, so every assignment notifies, even one with the same array.
        set { AeBXz = value; OnPropertyChanged("AeYgj"); }
    }

    public string Aej7k1xW
    {
        get { return AeJq3qJ; }
        set { if (AeJq3qJ != value) { AeJq3qJ = value; OnPropertyChanged("Aej7k1xW"); } }
    }

    public string AeJZWz
    {
        get { return Aeq9ykB; }
        set { Aeq9ykB = value; OnPropertyChanged("AeJZWz"); }
    }

    public string AeJBX3k
    {
        get { return Aej1jgx; }
        set { if (Aej1jgx != value) { Aej1jgx = value; OnPropertyChanged("AeJBX3k"); } }
    }

    public string Ae1qXvK
    {
        get { return Aeq4z5wG; }
        set { Aeq4z5wG = value; OnPropertyChanged("Ae1qXvK"); }
    }

    public string Ae0jzwj
    {
        get { return AeQYk0w; }
        set { AeQYk0w = value; OnPropertyChanged("Ae0jzwj"); }
    }

    public string Aeq5vZY
    {
        get { return AeQjJB; }
        set { if (AeQjJB != value) { AeQjJB = value; OnPropertyChanged("Aeq5vZY"); } }
    }

    public string AeJJjY
    {
        get { return Ae5q5gJ2j; }
        set { if (Ae5q5gJ2j != value) { Ae5q5gJ2j = value; OnPropertyChanged("AeJJjY"); } }
    }

    public string Aeq5vzW
    {
        get { return Aeq4jJ7y; }
        set { if (Aeq4jJ7y != value) { Aeq4jJ7y = value; OnPropertyChanged("Aeq5vzW"); } }
    }

    public bool AeQKqY
    {
        get { return Aeqj8q3z; }
        set { if (value != Aeqj8q3z) { Aeqj8q3z = value; OnPropertyChanged("AeQKqY"); } }
    }

    /// <summary>
    /// These private properties use the same guarded notify pattern as the public ones above.
    /// </summary>
    string Ae4wQ
    {
        get { return AevW; }
        set { if (value != AevW) { AevW = value; OnPropertyChanged("Ae4wQ"); } }
    }

    string Ae4j3x7qQ
    {
        get { return Ae7jzg7b; }
        set { if (value != Ae7jzg7b) { Ae7jzg7b = value; OnPropertyChanged("Ae4j3x7qQ"); } }
    }

    bool AeXJw
    {
        get { return Ae2jk6q; }
        set { if (value != Ae2jk6q) { Ae2jk6q = value; OnPropertyChanged("AeXJw"); } }
    }

    string Ae1kz9z
    {
        get { return AexZK; }
        set { if (value != AexZK) { AexZK = value; OnPropertyChanged("Ae1kz9z"); } }
    }

    string Aewj
    {
        get { return Aev5g; }
        set { if (value != Aev5g) { Aev5g = value; OnPropertyChanged("Aewj"); } }
    }

    bool AeXJg
    {
        get { return Aejkj; }
        set { if (value != Aejkj) { Aejkj = value; OnPropertyChanged("AeXJg"); } }
    }

    /// <summary>
    /// Fills and returns the shared LoginResult dictionary, so each call wipes the previous result.
    /// Every path that sets AeQKqY to true also sets it back to false before returning, including
    /// the exception path.
    /// </summary>
    private async Task<Dictionary<string, string>> Aeqk4q0w(string siteUrl, string pagePath, CancellationTokenSource cts)
    {
        LoginResult.Clear();
        // A null or already cancelled token source returns the dictionary empty; the default entry
        // added further down is not reached on this path.
        if (cts == null || cts.IsCancellationRequested)
            return LoginResult;

        Dictionary<string, string> query = SearchConsoleAccounts.BuildAuthorizationRequest();

        // Both keys must be in the built query; otherwise the result is a single g[47] entry and
        // no request is made.
        if (!query.ContainsKey(g[46]) || !query.ContainsKey(g[39]))
        {
            LoginResult.Add(g[47], g[4862]);
            AeQKqY = false;
            return LoginResult;
        }

        // Only one leading '*' is removed, so "*x" becomes "x", and a null siteUrl passes through
        // unchanged.
        if (siteUrl != null && siteUrl.StartsWith('*')) siteUrl = siteUrl.Substring(1);
        // The encoded page path is appended to the existing g[46] entry after g[4863], using the
        // account's UrlEncodeOption; a null or empty path leaves the query unchanged.
        if (!string.IsNullOrEmpty(pagePath))
            query[g[46]] = query[g[46]] + g[4863] + UrlEncode(pagePath, SearchConsoleAccounts.UrlEncodeOption);

        try
        {
            // The flag goes true just before the await, so it stays true for as long as Aeqv4v1x
            // runs.
            AeQKqY = true;
            await Aeqv4v1x(query, siteUrl, pagePath, cts);

        }
        catch (Exception ex)
        {
            // Clearing first drops any partial entries Aeqv4v1x wrote, so only the exception
            // message is left under g[47].
            LoginResult.Clear();
            LoginResult.Add(g[47], "!Exception " + g[6145] + MessageSeparator + ex?.Message);
        }

        // If Aeqv4v1x adds nothing, a default g[47] entry is added, so past the early checks the
        // result is never empty.
        if (LoginResult.Count == 0)
        {
            LoginResult.Add(g[47], g[48]);
        }

        // The catch does not return, so this reset also runs after an exception.
        AeQKqY = false;
        return LoginResult;
    }

    internal bool HasArgument(string name)
    {
        // A token matches only when it starts with Ae6b7xKx, then the exact name, then '='; for
        // name "a", a token with "ab=" after the prefix does not match. Null and empty tokens are
        // skipped.
        foreach (var token in StepLines)
        {
            if (!string.IsNullOrEmpty(token))
                if (token.StartsWith(Ae6b7xKx + name + "="))
                    return true;
        }
        return false;
    }

    internal bool BoolValue(string name)    // equals Y/N
    {
        foreach (var token in StepLines)
        {
            if (!string.IsNullOrEmpty(token))
                if (token.StartsWith(Ae6b7xKx + name + "="))
                {
                    // Only the first matching token counts: it gives true only if it ends with
                    // g[175], and later duplicates are ignored.
                    if (token.EndsWith(g[175])) return true;
                    return false;
                }
        }
        // A missing argument gives false, the same as one present with another value.
        return false;
    }

    internal string StringValue(string name)    //  equals string value
    {
        foreach (var token in StepLines)
        {
            if (!string.IsNullOrEmpty(token))
                if (token.StartsWith(Ae6b7xKx + name + "="))
                    return token.Substring(token.IndexOf('=') + 1);
        }
        return null;
    }

    internal List<string> MultiValue(string name)    //  equals string value
    {
        List<string> values = new List<string>();
        foreach (var token in StepLines)
        {
            // Every matching token adds a value in StepLines order, duplicates included; an empty
            // list means the argument is absent.
            if (!string.IsNullOrEmpty(token))
                if (token.StartsWith(Ae6b7xKx + name + "="))
                    values.Add(token.Substring(token.IndexOf('=') + 1));
        }
        return values;
    }

    internal DateTime DateValue(string name)
    {
        // The default is the current local time, returned when the argument is missing.
        var xr = DateTime.Now;
        foreach (var token in StepLines)
        {
            if (!string.IsNullOrEmpty(token))
                if (token.StartsWith(Ae6b7xKx + name + "="))
                {
                    // Only a four-digit year, two-digit month and two-digit day separated by
                    // hyphens parse, culture-independently, giving midnight of that day;
                    // single-digit parts fail.
                    if (DateTime.TryParseExact(token.Substring(token.IndexOf('=') + 1), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out xr))
                        break;
                    // A failed TryParseExact leaves the out value as DateTime.MinValue, so it is
                    // reset to now; later matching tokens are not tried.
                    xr = DateTime.Now;              // failed
                    break;
                }
        }
        return xr;
    }
}
