/*
 * Works out which options to offer for the items selected in Ae2q1z4kX, lays out grids of labels
 * sized from the text in AeTZtW2, and runs the stored command lists in Ae8jGZX. Bound properties
 * such as Aex6zZ raise PropertyChanged when set, so each option-list method publishes its choices
 * by assigning Aex6zZ and returns a label that tells the calling loop whether to go on.
 * ExecuteCommandsAsync runs the commands from index AeyX3z either once or, in table mode, once per
 * block of table rows. Each pass publishes that block's column values in AeJGJ2k and Aek3x1gV
 * before the commands run. Failures come back as strings starting with "!Error " or "!Exception ",
 * and null means success.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using static aeCore.Ae4fb8n;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Returns the index of the first selected item after position AeyX3z, or -1 when none is
        /// found or the scan throws; with AeyX3z at -1 the scan starts at 0.
        /// </summary>
        internal int AeY()
        {
            int nextHotkeyId = -1;
            try
            {
                // Example: with AeyX3z = 2 and items 3 and 5 selected, the loop stops at 3 and
                // returns it.
                for (int i = AeyX3z + 1; i < Ae2q1z4kX.Count; i++)
                {
                    if (Ae2q1z4kX[i].IsSelected) { nextHotkeyId = i; break; }
                }
            }
            catch { }
            return nextHotkeyId;
        }
        /// <summary>
        /// Collects the indexes of every selected item in ascending order; returns an empty list
        /// when nothing is selected.
        /// </summary>
        private List<int> Aeqq()
        {
            List<int> selectedIndexes = new List<int>();
            for (int i = 0; i < Ae2q1z4kX.Count; i++)
            {
                if (Ae2q1z4kX[i].IsSelected) { selectedIndexes.Add(i); }
            }
            return selectedIndexes;
        }
        #endregion

        #region Public Members
        // Output
        public ObservableCollection<string> Aex6zZ
        {
            get => Aeq2g0b;
            // Unlike the other setters, there is no equality check, so assigning the same
            // collection again still raises PropertyChanged.
            set
            {
                Aeq2g0b = value;
                OnPropertyChanged(nameof(Aex6zZ));
            }
        }
        public string AeGQ
        {
            get => Ae8bz;
            set { if (Ae8bz != value) { Ae8bz = value; OnPropertyChanged(nameof(AeGQ)); } }
        }
        public string AexYq
        {
            // The getter turns null into an empty string, but the setter compares the raw field,
            // so assigning "" while the field is null still counts as a change.
            get => AeJBX ?? string.Empty;
            set { if (AeJBX != value) { AeJBX = value; OnPropertyChanged(nameof(AexYq)); } }
        }
        public string Ae5y8v
        {
            get => AeQjB ?? string.Empty;
            set { if (AeQjB != value) { AeQjB = value; OnPropertyChanged(nameof(Ae5y8v)); } }
        }
        public Brush AejW
        {
            get => AebQ;
            set { if (AebQ != value) { AebQ = value; OnPropertyChanged(nameof(AejW)); } }
        }
        public bool Aexy
        {
            get => Aej8x;
            set { if (Aej8x != value) { Aej8x = value; OnPropertyChanged(nameof(Aexy)); } }
        }
        public bool Aej9y
        {
            get => Aeq5v;
            set { if (Aeq5v != value) { Aeq5v = value; OnPropertyChanged(nameof(Aej9y)); } }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        public virtual void OnPropertyChanged(string AeXb9kJ)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(AeXb9kJ));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Asks Ae9bv for a verdict in a loop and re-reads the selection each time, so the returned
        /// list is the selection as it stood when the count stopped changing. A cancel, or any
        /// verdict other than "Plot Data", returns the list at once.
        /// </summary>
        internal async Task<List<int>> Ae9by(List<int> Ae4vz4gy, CancellationTokenSource cts)
        {
            // The under-three test is made only once, before the loop; inside it, only an
            // unchanged count or a different verdict ends the loop.
            bool addmore = Ae4vz4gy.Count < 3;
            // The source is completed right before each await, so every await returns at once with
            // the current list.
            TaskCompletionSource<List<int>> tcs = new TaskCompletionSource<List<int>>(cts);
            while (addmore)
            {
                // On cancellation the list is returned exactly as it is, without re-reading the
                // selection.
                if (cts.IsCancellationRequested) { tcs.SetResult(Ae4vz4gy); return await tcs.Task; }
                // Ae9bv has no awaits of its own, so this call finishes at once; it also updates
                // Aex6zZ as a side effect.
                string btnContent = await this.Ae9bv(Ae4vz4gy, cts);
                if (btnContent.Equals("Plot Data", StringComparison.OrdinalIgnoreCase))
                {
                    List<int> newIndexes = Aeqq();
                    // Only counts are compared: starting from [2,5], a selection of [2,5,7] gives
                    // 3 ≠ 2, so the list is replaced and the loop runs again; when a later read
                    // still gives three indexes, the loop ends.
                    if (newIndexes.Count == Ae4vz4gy.Count) { addmore = false; }
                    else { Ae4vz4gy = newIndexes; }
                }
                else { tcs.SetResult(Ae4vz4gy); return await tcs.Task; }
            }
            tcs.SetResult(Ae4vz4gy);
            return await tcs.Task;
        }
        /// <summary>
        /// Does the same as Ae9by but uses Aeqq8v, and accepts any of three verdicts as a reason to
        /// re-read the selection.
        /// </summary>
        internal async Task<List<int>> Aekj(List<int> Ae4vz4gy, CancellationTokenSource cts)
        {
            bool addmore = Ae4vz4gy.Count < 3;
            TaskCompletionSource<List<int>> tcs = new TaskCompletionSource<List<int>>(cts);
            while (addmore)
            {
                if (cts.IsCancellationRequested) { tcs.SetResult(Ae4vz4gy); return await tcs.Task; }
                // Aeqq8v returns only "Cancel" or "Plot Data", so the loop goes on on "Plot Data"
                // and stops on "Cancel".
                string btnContent = await Aeqq8v(Ae4vz4gy, cts);
                if (btnContent.Equals("Plot Data", StringComparison.OrdinalIgnoreCase)
                    || btnContent.Equals("Rebalance Graph", StringComparison.OrdinalIgnoreCase)
                    || btnContent.Equals("Tolerances", StringComparison.OrdinalIgnoreCase))
                {
                    List<int> newIndexes = Aeqq();
                    if (newIndexes.Count == Ae4vz4gy.Count) { addmore = false; }
                    else { Ae4vz4gy = newIndexes; }
                }
                else { tcs.SetResult(Ae4vz4gy); return await tcs.Task; }
            }
            tcs.SetResult(Ae4vz4gy);
            return await tcs.Task;
        }
        /// <summary>
        /// Picks the option list from the types of the selected items and returns a verdict label.
        /// The first item's type is checked against AeJ8vZX and then AeGZYkM, and either match
        /// gives the "Transpose Wizard" verdict. Otherwise mixed types give "Cancel", and
        /// same-typed selections give "Plot Data".
        /// </summary>
        internal async Task<string> Ae9bv(List<int> Ae4vz4gy, CancellationTokenSource cts)
        {
            // First() and Last() throw on an empty list, so callers must pass at least one valid
            // index.
            Type selectedControlType = this.Ae2q1z4kX[Ae4vz4gy.Last()].GetType();
            Type primaryControlType = this.Ae2q1z4kX[Ae4vz4gy.First()].GetType();
            // Each type is compared with the last item's type. Example: types [A, A, B] give
            // false, which leads to "Cancel" unless a Transpose case returned first.
            bool allSameType = Ae4vz4gy.All(index => this.Ae2q1z4kX[index].GetType() == selectedControlType); // Check if all elements are of the same type
            TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();
            if (primaryControlType == this.AeJ8vZX)
            {
                // Drops the first entry only when there is more than one. Example: ["a","b","c"]
                // gives ["b","c"], while ["a"] stays ["a"].
                this.Aex6zZ = new ObservableCollection<string>(this.Aeq8ywW.AeQZ4v.Count > 1 ? this.Aeq8ywW.AeQZ4v.Skip(1) : this.Aeq8ywW.AeQZ4v);
                tcs.SetResult("Transpose Wizard");
                return await tcs.Task;
            }
            if (primaryControlType == this.AeGZYkM)
            {
                // Offers only the first entry of AeQZ4v.
                this.Aex6zZ = new ObservableCollection<string>(this.Aeq8ywW.AeQZ4v.Take(1));
                tcs.SetResult("Transpose Wizard");
                return await tcs.Task;
            }
            if (Ae4vz4gy.Count == 1)
            {
                if (this.Ae2q1z4kX[Ae4vz4gy[0]].GetType() == this.AeJ8vZX)
                {
                    this.Aex6zZ = new ObservableCollection<string>(this.Aeq8ywW.AeQZ4v.Take(1));
                    tcs.SetResult("Transpose Wizard");
                    return await tcs.Task;
                }
                else if (this.Ae2q1z4kX[Ae4vz4gy[0]].GetType() == this.AeGZYkM)
                {
                    this.Aex6zZ = new ObservableCollection<string>(this.Aeq8ywW.AeQZ4v.Skip(1));
                    tcs.SetResult("Transpose Wizard");
                    return await tcs.Task;
                }
            }
            // Reached only when neither Transpose test matched the first item.
            if (!allSameType)
            {
                tcs.SetResult("Cancel");
                return await tcs.Task;
            }
            // First and last index match when the list has one entry; then two options are
            // offered, otherwise only "Rebalance Graph".
            if (Ae4vz4gy.Last() == Ae4vz4gy.First())
            {
                this.Aex6zZ = new ObservableCollection<string> { "Rebalance Graph", "Tolerances" };
            }
            else
            {
                this.Aex6zZ = new ObservableCollection<string> { "Rebalance Graph" };
            }
            tcs.SetResult("Plot Data");
            return await tcs.Task;
        }
        /// <summary>
        /// Same-typed selections get "Plot Data" with all three options for a single index, or only
        /// "Rebalance Graph" for several; mixed types get "Cancel". There is no Transpose case
        /// here.
        /// </summary>
        internal async Task<string> Aeqq8v(List<int> Ae4vz4gy, CancellationTokenSource cts)
        {
            Type selectedControlType = this.Ae2q1z4kX[Ae4vz4gy.Last()].GetType();
            Type primaryControlType = this.Ae2q1z4kX[Ae4vz4gy.First()].GetType();
            List<string> optionsList = new List<string> { "Rebalance Graph", "Tolerances", "Plot Data" };
            bool allSameType = Ae4vz4gy.All(index => this.Ae2q1z4kX[index].GetType() == selectedControlType); // Check if all elements are of the same type
            TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();
            if (!allSameType)
            {
                tcs.SetResult("Cancel");
                return await tcs.Task;
            }
            if (Ae4vz4gy.Last() == Ae4vz4gy.First())
            {
                this.Aex6zZ = new ObservableCollection<string>(optionsList);
            }
            else
            {
                this.Aex6zZ = new ObservableCollection<string>(optionsList.Take(1));
            }
            tcs.SetResult("Plot Data");
            return await tcs.Task;
        }
        /// <summary>
        /// Follows the same rules as Aeqq8v, but offers "Freeze Cells" and "Text Alignment" and
        /// returns the same "Plot Data" and "Cancel" verdicts.
        /// </summary>
        internal async Task<string> AeX9v(List<int> Ae4vz4gy, CancellationTokenSource cts)
        {
            Type selectedControlType = this.Ae2q1z4kX[Ae4vz4gy.Last()].GetType();
            Type primaryControlType = this.Ae2q1z4kX[Ae4vz4gy.First()].GetType();
            List<string> optionsList = new List<string> { "Freeze Cells", "Text Alignment" };

            bool allSameType = Ae4vz4gy.All(index => this.Ae2q1z4kX[index].GetType() == selectedControlType); // Check if all elements are of the same type
            TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();
            if (!allSameType)
            {
                tcs.SetResult("Cancel");
                return await tcs.Task;
            }
            if (Ae4vz4gy.Last() == Ae4vz4gy.First())
            {
                this.Aex6zZ = new ObservableCollection<string>(optionsList);
            }
            else
            {
                this.Aex6zZ = new ObservableCollection<string>(optionsList.Take(1));
            }
            tcs.SetResult("Plot Data");
            return await tcs.Task;
        }
        /// <summary>
        /// Builds label grids for item Ae8v5g1x3g. An empty AeB4q0yj takes the width path, which
        /// fills AeJ6Xbn with columns; anything else takes the height path, which fills AeJza. Both
        /// paths return null, log any exception through aeCore.AeQb0kK, and finish synchronously
        /// because nothing is awaited.
        /// </summary>
        internal async Task<string> Aek2x3w(int Ae8v5g1x3g, List<string> AeB4q0yj, CancellationTokenSource cts)
        {
            string responseType = string.Empty;
            // An empty list selects "all", and a list starting with "all" selects "percent". Any
            // other list leaves responseType empty, and like "percent" it goes to the height path.
            if (AeB4q0yj.Count == 0)
            {
                responseType = "all";
                if (Ae8v5g1x3g == 0)
                {
                    // AeY() is evaluated again on each line, so the same item is used only while
                    // the selection does not change between calls; deselecting comes last so the
                    // earlier calls still find it.
                    this.Ae2q1z4kX[this.AeY() == -1 ? 0 : AeY()].AeUp = true;
                    // Takes the first element of each row of AeQZ4v, and gives an empty collection
                    // when AeQZ4v is null; an empty row would make First() throw.
                    this.Aea4k = new ObservableCollection<string>(
                        this.Ae2q1z4kX[this.AeY() == -1 ? 0 : AeY()].AeQZ4v?.Select(r => r.First()) ?? Enumerable.Empty<string>()
                    );
                    this.Ae2q1z4kX[this.AeY() == -1 ? 0 : AeY()].AeUp = false;
                    this.Ae2q1z4kX[this.AeY() == -1 ? 0 : AeY()].IsSelected = false;
                }
            }
            else if (AeB4q0yj.First() == "all")
            {
                responseType = "percent";
            }
            // Fills x and y from AeZ9; the width path uses x as its column count and the height
            // path uses y as its row count.
            aeCore.Ae0q3kXk(this.Ae2q1z4kX[Ae8v5g1x3g].AeZ9, out int x, out int y);
            int availableWidth;
            if (responseType == "all")
            {
                try
                {
                    // Uses AeJ6Xbnm when it is positive, otherwise AeJ6X. Example: AeJ6Xbnm 0 and
                    // AeJ6X 400 give 400.
                    double totalWidth = this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm > 0 ? this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm : this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6X;
                    // Adds one column when the text after the first ':' in AeZ9 starts with "$". A
                    // value without ':' throws here and ends in the catch.
                    int columnCount = this.Ae2q1z4kX[Ae8v5g1x3g].AeZ9 != null ? this.Ae2q1z4kX[Ae8v5g1x3g].AeZ9.Split(':')[1].StartsWith("$") ? x + 1 : x : x;
                    // Both branches subtract AexJ. Convert.ToInt32 and Math.Round both round ties
                    // to even, so 400 − 12.5 = 387.5 becomes 388 either way.
                    availableWidth = this.Ae2q1z4kX[Ae8v5g1x3g] is AeGZYkM
                        ? Convert.ToInt32(totalWidth - this.Ae2q1z4kX[Ae8v5g1x3g].AexJ)
                        : Convert.ToInt32(Math.Round(totalWidth - this.Ae2q1z4kX[Ae8v5g1x3g].AexJ, 0));
                    // When Ae9bw10 is set, the item's entry in Aea7c, keyed by AeQs, takes the
                    // value AeUfJ.
                    if (Ae9bw10)
                    {
                        this.Aea7c[this.Ae2q1z4kX[Ae8v5g1x3g].AeQs].Value = AeUfJ;
                    }
                    if (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 != "text")
                    {
                        int zJoinWidth = (int)Math.Round(this.Ae2q1z4kX[Ae8v5g1x3g].AexJ);
                        // The first call creates the Grid with its width set to the rounded AexJ
                        // and adds AeJw2w to columnCount; later calls reuse the existing Grid.
                        if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is not Grid) { columnCount += AeJw2w; this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn = new Grid { Width = zJoinWidth }; }
                        // The body reads column AeJZ rather than i, so each of the columnCount
                        // iterations measures the same cells and adds a further set of columns.
                        for (int i = 0; i < columnCount; i++)
                        {
                            int totalLength = 0;
                            // Sums the lengths of the non-empty AeJZ-th cells; rows too short to
                            // have that cell count as 0.
                            foreach (string cellText in AeTZtW2.Select(row => row.Length > AeJZ ? row[AeJZ] : null))
                            {
                                if (!string.IsNullOrEmpty(cellText)) { totalLength += cellText.Length; }
                            }
                            // Adds one character per gap between rows. Example: cells "ab", "cde"
                            // and "" give 2 + 3 + 0 + 2 = 7.
                            totalLength += (AeTZtW2.Count - 1) * 1;
                            double[] columnWidths = new double[AeTZtW2.Count];
                            for (int j = 0; j < AeTZtW2.Count; j++)
                            {
                                // Each row gets a share of availableWidth in proportion to its
                                // cell length: 388 × 3 / 7 ≈ 166.3 rounds to 166. When totalLength
                                // is 0, the width is split evenly.
                                int columnWidth = (int)Math.Round(availableWidth * (totalLength > 0 ? (double)(AeTZtW2[j].Length > AeJZ ? AeTZtW2[j][AeJZ].Length : 0) / totalLength : (1.0 / AeTZtW2.Count)));
                                // Widths that round below 1, such as an empty cell's 0, are
                                // replaced by AeYX.
                                columnWidths[j] = columnWidth >= 1 ? columnWidth : AeYX;
                            }
                            // Removes the " *" markers so they can be added again as the cells are
                            // rebuilt, and clears AeZ7.
                            this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Replace(" *", "");
                            this.Ae2q1z4kX[Ae8v5g1x3g].AeZ7 = false;
                            for (int m = 0; m < AeTZtW2.Count; m++)
                            {
                                Grid cellGrid = new Grid { VerticalAlignment = VerticalAlignment.Center, Width = !(this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is Grid) ? 0 : Convert.ToInt32(this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn.Width) };
                                // Only rows with a non-empty AeJZ-th cell get a label.
                                if (AeTZtW2[m].Length > AeJZ && !string.IsNullOrEmpty(AeTZtW2[m][AeJZ]))
                                {
                                    // The last row gets one column of full width. Every other row
                                    // gets its width minus 1 plus a 1-pixel column for a separator
                                    // Border.
                                    if (m + 1 == AeTZtW2.Count)
                                    {
                                        cellGrid.ColumnDefinitions.Add(new ColumnDefinition
                                        {
                                            Width = new GridLength(columnWidths[m], GridUnitType.Pixel)
                                        });
                                        cellGrid.Children.Add(new Label { Content = AeTZtW2[m][AeJZ], Tag = $"{AeJZ},{m}", VerticalAlignment = VerticalAlignment.Center, Height = this.Ae2q1z4kX[Ae8v5g1x3g].AeFh, Padding = new Thickness(AeJS, AeHxM, AeJS, AeHxM), Margin = new Thickness(AeJza, 3, AeJza, 3) });
                                        // Appends AeJA5W after a space for the last row.
                                        this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = $"{this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1} {AeJA5W}";
                                    }
                                    else
                                    {
                                        cellGrid.ColumnDefinitions.Add(new ColumnDefinition
                                        {
                                            Width = new GridLength(columnWidths[m] - 1, GridUnitType.Pixel)
                                        });
                                        cellGrid.ColumnDefinitions.Add(new ColumnDefinition
                                        {
                                            Width = new GridLength(1, GridUnitType.Pixel)
                                        });
                                        cellGrid.Children.Add(new Label { Content = AeTZtW2[m][AeJZ], Tag = $"{AeJZ},{m}", VerticalAlignment = VerticalAlignment.Center, Height = this.Ae2q1z4kX[Ae8v5g1x3g].AeFh, Padding = new Thickness(AeJS, AeHxM, AeJS, AeHxM), Margin = new Thickness(AeJza, 3, AeJza, 3) });
                                        // The separator uses the colour AeJST when AeJzn is set,
                                        // otherwise gray.
                                        cellGrid.Children.Add(new Border { Width = 1, Height = 1, Background = AeJzn ? new SolidColorBrush(AeJST) : System.Windows.Media.Brushes.Gray, Margin = new Thickness(0, 5, 0, 5), VerticalAlignment = VerticalAlignment.Stretch, HorizontalAlignment = HorizontalAlignment.Left });
                                        // Rows before the last one put AeJA5W and " * " in front
                                        // of AeQ1. Example: "abc" becomes "{AeJA5W} * abc".
                                        this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = $"{AeJA5W} * {this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1}";
                                    }
                                    Grid.SetColumn(cellGrid.Children[0], 0);
                                }
                                // Every row m, with or without text, adds a column of
                                // columnWidths[m] pixels to the outer Grid; the label's column is
                                // the outer Grid's child count before it is added.
                                if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is Grid grid)
                                {
                                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnWidths[m], GridUnitType.Pixel) });
                                    Grid.SetColumn(cellGrid.Children[0], grid.Children.Count);
                                    grid.Children.Add(cellGrid.Children[0]);
                                }
                            }
                        }

                        // Resets AeJ6Xbnm so that the next width calculation falls back to AeJ6X.
                        this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm = 0;
                    }
                }
                catch (Exception ex2) { aeCore.AeQb0kK(AealC, ex2); }
                // The "all" path always returns null, even after an exception has been logged.
                return null;
            }
            try
            {
                // totalHeight is the larger of AeJ6Xbnm and AeJ6X. rowCount gets the same "$"
                // adjustment as the width path, but AeZ9 is not null-checked here, so a null value
                // throws into the catch.
                decimal totalHeight = (decimal)this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm > this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6X ? this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm : this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6X; int rowCount = this.Ae2q1z4kX[Ae8v5g1x3g].AeZ9.Split(':')[1].StartsWith("$") ? y + 1 : y;
                // Skipped when AeJ6M is "Text"; this ordinal comparison is case-sensitive.
                if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6M != "Text")
                {
                    int zJoinHeight = (int)Math.Round(this.Ae2q1z4kX[Ae8v5g1x3g].AeFh);
                    // Creates the AeJza Grid only once, with its height set to the rounded AeFh,
                    // and adds GvrdV0[AeJd] to rowCount.
                    if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJza is not Grid) { rowCount += GvrdV0[AeJd]; this.Ae2q1z4kX[Ae8v5g1x3g].AeJza = new Grid { Height = zJoinHeight }; }
                    int totalLength = 0;
                    foreach (string cellText in AeTZtW2.Select(row => row.Length > AeJZ ? row[AeJZ] : null))
                    {
                        if (!string.IsNullOrEmpty(cellText)) { totalLength += cellText.Length; }
                    }
                    totalLength += (AeTZtW2.Count - 1) * 1;
                    // p - AeJZ is the offset used for cell and grid-column indexes. Example: AeJZ
                    // 3 and rowCount 4 give p 3..6 and offsets 0..3.
                    for (int p = AeJZ; p < AeJZ + rowCount; p++)
                    {
                        // For AeGZYkM items inside the window from AeJZ + GvrdV0[AeJQ] up to
                        // AeJZw, positions are skipped until p reaches AeJZ + GvrdV0[AeJO], which
                        // sets AexJX2k. After that the position only sets AexRZ5[0] to minus the
                        // row count.
                        if (this.Ae2q1z4kX[Ae8v5g1x3g] is AeGZYkM && p >= AeJZ + GvrdV0[AeJQ] && p < AeJZw)
                        {
                            if (p == AeJZ + GvrdV0[AeJO]) { AexJX2k = true; }
                            else if (!AexJX2k) { continue; }
                            AexRZ5[0] = -AeTZtW2.Count;
                        }
                        else
                        {
                            // The first position seeds AexRZ5[0] with AeJKg.
                            if (p == AeJZ) { AexRZ5[0] = AeJKg; }
                            int[] joinHeights; // Height of join cells
                            // && binds tighter than ||, so the test passes when (AeFhC ≥ 0, rows
                            // exist and p is inside the first row), or the first row is empty, or
                            // its first cell differs from AeJA5W. With no rows, the second operand
                            // reads AeTZtW2[0] and throws.
                            if (this.Ae2q1z4kX[Ae8v5g1x3g].AeFhC >= 0 && AeTZtW2.Count > 0 && p < AeTZtW2[0].Length || AeTZtW2[0].Length == 0 || AeTZtW2[0][0] != AeJA5W)
                            {
                                // The default join heights are 0 for the unit and AeFh for the
                                // extra. The same AexJX2k gate as above skips positions before
                                // AeJZ + GvrdV0[AeJO].
                                joinHeights = [0, (int)Ae2q1z4kX[Ae8v5g1x3g].AeFh];
                                if (p == AeJZ + GvrdV0[AeJO]) { AexJX2k = true; }
                                else if (!AexJX2k) { continue; }
                            }
                            else
                            {
                                // AeJi8 returns the pair used below: element 0 acts as a line unit
                                // (divisor and cap factor), and element 1 is added to the height
                                // and later taken off again.
                                joinHeights = AeJi8(AeTZtW2[0].Length >= 2 ? AeTZtW2[0][1] : AeJA5W, totalHeight, totalLength, this.Ae2q1z4kX[Ae8v5g1x3g].AeFh);
                            }
                            object[] rowHeights = new object[AeTZtW2.Count];
                            // Same precedence as above, with AeeD2H in place of AeFhC.
                            if (AeeD2H >= 0 && AeTZtW2.Count > 0 && p < AeTZtW2[0].Length || AeTZtW2[0].Length == 0 || AeTZtW2[0][0] != AeJA5W)
                            {
                                for (int j = 0; j < AeTZtW2.Count; j++)
                                {
                                    // Scales the row's cell count by H / max(offset, AeJ6X), where
                                    // H is AeJ6Xbnm when AeQ1 contains '\r' and AeJ6X otherwise.
                                    // Example: 4 cells, H 300, offset 2 and AeJ6X 300 give 4.00.
                                    double rowHeight = (double)Math.Round(
                                        (decimal)AeTZtW2[j].Length * (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Contains('\r') ? this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm : this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6X)
                                        / (decimal)Math.Max((double)(p - AeJZ), this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6X), 2);
                                    // Adds the join extra and never goes below 0; 4 + 20 gives 24.
                                    rowHeight = Math.Max(rowHeight + joinHeights[1], 0);
                                    if (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Contains('\r'))
                                    {
                                        // A row with no cell at this offset gets a height of 3.
                                        if (AeTZtW2[j].Length <= p - AeJZ) { rowHeight = 3; }
                                        else
                                        {
                                            GridLength currentRowHeight = (this.Ae2q1z4kX[Ae8v5g1x3g].AeJza as Grid).RowDefinitions[j].Height;
                                            // AexJM is a shared buffer: it is refilled from the
                                            // cell text with AeJA5W removed, then spaced with line
                                            // feeds below.
                                            AexJM.Clear();
                                            AexJM.Append(AeTZtW2[j][p - AeJZ]);
                                            AexJM.Replace(AeJA5W, string.Empty);
                                            // Each AeJA5W[0] in the original cell subtracts the
                                            // join extra for the character after it, or for
                                            // AeJA5W[0] itself at the end, never going below 0.
                                            for (int charIndex = 0; charIndex < AeTZtW2[j][p - AeJZ].Length; charIndex++)
                                            {
                                                if (AeTZtW2[j][p - AeJZ][charIndex] == AeJA5W[0])
                                                {
                                                    char nextChar = charIndex + 1 >= AeTZtW2[j][p - AeJZ].Length ? AeJA5W[0] : AeTZtW2[j][p - AeJZ][charIndex + 1];
                                                    int[] nextJoinHeights = AeJi8(nextChar, totalHeight, totalLength, this.Ae2q1z4kX[Ae8v5g1x3g].AeFh);
                                                    rowHeight = Math.Max(0, rowHeight - nextJoinHeights[1]);
                                                }
                                            }
                                            // The line-feed run has ceil(rowHeight /
                                            // joinHeights[0]) characters. Example: 24 / 10 gives
                                            // 3.
                                            string zNewlineString = new((char)10, Convert.ToInt32(Math.Ceiling(rowHeight / joinHeights[0])));
                                            // The first character is kept when it is AeJA5W[0] and
                                            // the unit is positive, or when it is a space;
                                            // otherwise it becomes AeSV.
                                            AexJM[0] = AeTZtW2[j][p - AeJZ][0] == AeJA5W[0] && joinHeights[0] > 0 ? AeTZtW2[j][p - AeJZ][0] : AeTZtW2[j][p - AeJZ][0] == ' ' ? AeTZtW2[j][p - AeJZ][0] : AeSV;
                                            int zOriginalLength = AexJM.Length;
                                            // Inserts at 2i − 1 for each original character after
                                            // the first. With a one-character run, "abc" becomes
                                            // "a\nb\nc".
                                            for (int i = 1; i < Math.Max(zOriginalLength, 1); i++) { AexJM.Insert(i * 2 - 1, zNewlineString); }
                                            // Takes the join extra back off and adds AeFh.
                                            // Example: 20 + 24 − 20 = 24.
                                            rowHeight = this.Ae2q1z4kX[Ae8v5g1x3g].AeFh + rowHeight - joinHeights[1];
                                            // Removes and reinserts the column at this offset, so
                                            // it keeps its width as a new ColumnDefinition.
                                            if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is Grid grid && grid.ColumnDefinitions.Count > p - AeJZ)
                                            {
                                                GridLength columnWidth = grid.ColumnDefinitions[p - AeJZ].Width;
                                                grid.ColumnDefinitions.RemoveAt(p - AeJZ);
                                                grid.ColumnDefinitions.Insert(p - AeJZ, new ColumnDefinition { Width = columnWidth });
                                            }
                                            if (AelX6 > -1 && AexJb)
                                            {
                                                // When AeQ1 equals AeJH, it becomes twenty '\r'
                                                // followed by AeJA5W, and AexRZ5 is resized to 20
                                                // and passed to AeJT5 with -1.
                                                if (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 == AeJH) { this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = new string('\r',20) + AeJA5W; Array.Resize(ref AexRZ5, 20); AexRZ5.AeJT5(-1); }
                                                AelX6 = 1;
                                                (this.Ae2q1z4kX[Ae8v5g1x3g].AejW ?? new AeT9()).Refresh();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Takes the largest count of non-AeJA5W characters in any
                                        // row's first cell, minus 1. Example: counts 2 and 1 give
                                        // index 1.
                                        int lastColumnIndex = aeCore.Clone(AeTZtW2.Select(row => row.Length > 0 ? row[0].ToCharArray().Where(charItem => charItem != AeJA5W[0]).Count() : 0)).OrderByDescending(i => i).First() - 1;
                                        if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is Grid grid && grid.ColumnDefinitions.Count > lastColumnIndex)
                                        {
                                            GridLength columnWidth = grid.ColumnDefinitions[lastColumnIndex].Width;
                                            grid.ColumnDefinitions.RemoveAt(lastColumnIndex);
                                            // A '*' in AeQ1 turns that column into a star column
                                            // of weight AeJKm; otherwise the old width is kept.
                                            if (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Contains("*"))
                                            {
                                                grid.ColumnDefinitions.Insert(lastColumnIndex, new ColumnDefinition { Width = new GridLength(AeJKm, GridUnitType.Star) });
                                            }
                                            else
                                            {
                                                grid.ColumnDefinitions.Insert(lastColumnIndex, new ColumnDefinition { Width = columnWidth });
                                            }
                                        }
                                        
                                    }
                                    // Clamps the height to between AeFh and AeeD2H × unit,
                                    // rounding up inside that range. Example: with AeFh 20, AeeD2H
                                    // 5 and unit 10, 24.3 gives 25, 12 gives 20 and 70 gives 50.
                                    rowHeights[j] = rowHeight >= this.Ae2q1z4kX[Ae8v5g1x3g].AeFh && rowHeight <= AeeD2H * joinHeights[0] ? Math.Ceiling(rowHeight) : rowHeight < this.Ae2q1z4kX[Ae8v5g1x3g].AeFh ? this.Ae2q1z4kX[Ae8v5g1x3g].AeFh : AeeD2H * joinHeights[0];
                                }
                            }
                            else
                            {
                                for (int j = 0; j < AeTZtW2.Count; j++)
                                {
                                    // Outside the measured case, every row takes the base height
                                    // AeFh.
                                    rowHeights[j] = this.Ae2q1z4kX[Ae8v5g1x3g].AeFh;
                                }
                            }
                            // Replaces each AeJH in AeQ1 with its trimmed form and clears AeZ7.
                            this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Replace(AeJH, AeJH.Trim());
                            this.Ae2q1z4kX[Ae8v5g1x3g].AeZ7 = false;
                            for (int m = 0; m < AeTZtW2.Count; m++)
                            {
                                // A label is added only when the AeJ6Xbn grid has a column at this
                                // offset; its row is the child count before the label is added.
                                if (this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbn is Grid joinGrid && joinGrid.ColumnDefinitions.Count > p - AeJZ)
                                {
                                    Label cellLabel = new() { Content = AexJM.Replace(AeJA5W, string.Empty).ToString(), VerticalAlignment = VerticalAlignment.Top, Height = this.Ae2q1z4kX[Ae8v5g1x3g].AeFh, Padding = new Thickness(AeJS, AeHxM, AeJS, AeHxM), Margin = new Thickness(AeJza, 3, AeJza, 3) };
                                    Grid.SetRow(cellLabel, joinGrid.Children.Count - 1);
                                    Grid.SetColumn(cellLabel, p - AeJZ);
                                    string starSuffix = "";
                                    // Star marking also records the offset in the suffix, such as
                                    // " *2".
                                    if (this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1.Contains("*"))
                                    {
                                        joinGrid.ColumnDefinitions[p - AeJZ].Width = new GridLength(AeJKm, GridUnitType.Star);
                                        starSuffix = $" *{p - AeJZ}";
                                    }
                                    joinGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                                    joinGrid.Children.Add(cellLabel);
                                    // When AexaX3g ≥ 1, appends AeDn and the star suffix.
                                    // Otherwise it appends AetNdI with a possible "+" and a count
                                    // when AelX6 > 1, or AeSV. Example count: AexRZ5[0] 10, AethKF
                                    // 2 and AeiX 20 give 10 − ceil(8) = 2, and with AexRZ5[AeJZ−1]
                                    // = 7 that is ceil(3.5) = 4.
                                    this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1 = $"{this.Ae2q1z4kX[Ae8v5g1x3g].AeQ1}{(AexaX3g < 1 ? (AelX6 > 1 ? $" {AetNdI}{(AelX6 == 2 && AethKF == 0 ? "+" : "")}{(AexRZ5[AeJZ - 1] == -1 ? AeJKg.ToString() : Math.Ceiling((double)AexRZ5[AeJZ - 1] / (AexRZ5[0] - Math.Ceiling(AexRZ5[0] * (AethKF - 1) * (1 - (double)AeiX / 100)))).ToString())}" : $" {AeSV}") : $" {AeDn}{starSuffix}")}";
                                }
                            }
                        }
                    }

                    // Reset as in the width path, so the next call falls back to AeJ6X.
                    this.Ae2q1z4kX[Ae8v5g1x3g].AeJ6Xbnm = 0;
                }
            }
            catch (Exception ex2) { aeCore.AeQb0kK(AealC, ex2); }
            // Every response type other than "all" ends here with null.
            return null;
        }
        /// <summary>
        /// Runs the command lists in Ae8jGZX from index AeyX3z and returns null on success or the
        /// first error text. The guards at the top must pass before anything runs, and each leaves
        /// with a "!Error " message.
        /// </summary>
        internal async Task<string> ExecuteCommandsAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            if (aeCore.Ae1v5qyK.Aevvj9b != aeCore.AexQYZ) { return string.Concat("!Error ", aeCore.g[471]); }
            if (!Ae1v5qyK.Ae5x7z6j5j(aeCore.AexQYZ)) { return string.Concat("!Error ", aeCore.g[472]); }
            if (AeJQQ4g == null) { return string.Concat("!Error ", aeCore.g[473]); }
            Ae1v5qyK.Ae4jy5qj(string.Concat(aeCore.g[311], AeJQQ4g));
            // Waits on aeCore.Aek3zyz until aeCore.AexVY1g is set.
            if (!aeCore.AexVY1g) { await aeCore.Aek3zyz; }
            // -1 or an index past the end restarts at the first command, clearing AeJGJ2k and
            // calling Ae7jgj9g first.
            if (AeyX3z == -1 || AeyX3z >= Ae8jGZX.Count)
            {
                AeyX3z = 0;
                AeJGJ2k.Clear();
                Ae7jgj9g();
            }
            // Table mode: when starting from index 0 and the first command's first token contains
            // g[346], the first command holds settings and the remaining commands run once per
            // block of table rows.
            if (AeyX3z < 1 && Ae8jGZX.Count > 0 && Ae8jGZX[0] != null && Ae8jGZX[0].Count > 0 && Ae8jGZX[0][0] != null && Ae8jGZX[0][0].Contains(aeCore.g[346]))
            {
                string result = null;
                int passStart = 0;
                try
                {
                    // The value is discarded; the line only reads the getter.
                    _ = AejbWx.Ae8j0vZ3j;
                    string worksheetName = null;
                    string fileSetting = null;
                    // Defaults to Aej4jG9z; any other name causes a separate AeKqzz to be built
                    // below.
                    string sourceName = Aej4jG9z;
                    string topLeftCell = null;
                    string rangeEnd = null;
                    int rowsPerPass = 1;
                    bool fileFlag1 = false;
                    bool fileFlag2 = false;
                    bool tableFlag = false;
                    bool continueOnError = false;
                    // Each token is matched by a case-insensitive prefix and its value is what
                    // follows the first '='. Later tokens override earlier ones; for example "set
                    // topleftcell= b2" gives "B2".
                    foreach (string setting in Ae8jGZX[0])
                    {
                        if (string.IsNullOrEmpty(setting)) { continue; }
                        if (setting.StartsWith(aeCore.g[474], StringComparison.OrdinalIgnoreCase))
                        {
                            sourceName = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            continue;
                        }
                        if (setting.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                        {
                            worksheetName = setting.Substring(setting.IndexOf('=') + 1).Trim();
                            // The worksheet name is passed through Ae5vYY before use.
                            worksheetName = await Ae5vYY(worksheetName, cts);
                            continue;
                        }
                        if (setting.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                        {
                            topLeftCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (setting.StartsWith(aeCore.g[475], StringComparison.OrdinalIgnoreCase))
                        {
                            rangeEnd = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                        }
                        else if (setting.StartsWith(aeCore.g[476], StringComparison.OrdinalIgnoreCase))
                        {
                            int.TryParse(setting.Substring(setting.IndexOf('=') + 1).Trim(), out rowsPerPass);
                            // A failed parse leaves 0, so "abc" and "0" both become 1 and "5"
                            // stays 5.
                            if (rowsPerPass < 1) { rowsPerPass = 1; }
                        }
                        else if (setting.StartsWith(aeCore.g[477], StringComparison.OrdinalIgnoreCase))
                        {
                            fileSetting = setting.Substring(setting.IndexOf('=') + 1).Trim();
                        }
                        else if (setting.StartsWith(aeCore.g[478], StringComparison.OrdinalIgnoreCase))
                        {
                            fileFlag1 = true;
                        }
                        else if (setting.StartsWith(aeCore.g[479], StringComparison.OrdinalIgnoreCase))
                        {
                            fileFlag2 = true;
                        }
                        else if (setting.StartsWith(aeCore.g[480], StringComparison.OrdinalIgnoreCase))
                        {
                            continueOnError = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(fileSetting))
                    {
                        // Applies the file setting and its two flags to AejbWx before the table is
                        // read.
                        await AejbWx.Aeqgv0b(fileSetting, fileFlag1, fileFlag2, cts);
                    }
                    aeTable table = new aeTable(this);
                    try
                    {
                        AeKqzz source = AejbWx;
                        if (sourceName != Aej4jG9z)
                        {
                            // The new source reuses AejbWx's Ae8vQWb and Ae9k9zYJ. Each of the two
                            // setup calls returns null on success, or a message that is passed
                            // straight back.
                            source = new AeKqzz(this, AejbWx.Ae8vQWb, AejbWx.Ae9k9zYJ, sourceName);
                            aeCore.Ae1v5qyK.Ae4jy5qj(aeCore.g[101]);
                            result = await source.Aek3v1wZ(false, cts);
                            if (result != null) { return result; }
                            result = await source.Ae1jzXy(cts);
                            if (result != null) { return result; }
                        }
                        // A source without AeVqw1v ends the run with g[481] followed by the source
                        // name.
                        if (string.IsNullOrEmpty(source.AeVqw1v))
                        {
                            result = string.Concat(aeCore.g[481], sourceName);
                            return result;
                        }
                        table = await source.AeQXXj(worksheetName, topLeftCell, rangeEnd, false, tableFlag, cts);
                        if (table == null)
                        {
                            result = aeCore.g[482];
                            return result;
                        }
                        // When AeQ1gxK is set, Ae4kz8w is awaited and the reference is dropped,
                        // since the table has already been read.
                        if (source.AeQ1gxK)
                        {
                            await source.Ae4kz8w(cts);
                            source = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Load failures call AeQWB5k, log the exception and return an "!Error "
                        // message.
                        AeQWB5k();
                        aeCore.AeQb0kK(aeCore.g[483], ex);
                        result = string.Concat("!Error ", aeCore.g[484], ex?.Message);
                        return result;
                    }
                    // passCount bounds the row offsets used in each column's values array.
                    int passCount = table.AeKk5zj;
                    aeCore.Ae0q3kXk(topLeftCell, out int firstColumn, out int firstRow);
                    try
                    {
                        // Each pass covers up to rowsPerPass rows. Example: 10 rows with
                        // rowsPerPass 4 give passes at 0, 4 and 8, and the last has 2 rows.
                        while (passStart < passCount)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                result = aeCore.g[48];
                                return result;
                            }
                            // Reports the 1-based start of the pass and passCount.
                            Ae1v5qyK.Ae4jy5qj(string.Concat(aeCore.g[485], (passStart + 1).ToString(), aeCore.g[486], passCount.ToString()));
                            AeQWB5k();
                            bool allEmpty = true;
                            int columnCount = table.Ae5jBY2g.Count;
                            for (int column = 0; column < columnCount; column++)
                            {
                                string[] values = table.AeJYgQ(column);
                                List<string> slice = new List<string>();
                                for (int k = 0; k < rowsPerPass && passStart + k < passCount; k++)
                                {
                                    if (!string.IsNullOrEmpty(values[passStart + k])) { allEmpty = false; }
                                    slice.Add(values[passStart + k]);
                                }
                                // Each column's slice is stored under "ᴁ" plus the column name
                                // from AeKJ2jk, replacing any value from the previous pass.
                                string key = string.Concat("ᴁ", table.AeKJ2jk(column));
                                if (AeJGJ2k.ContainsKey(key)) { AeJGJ2k.Remove(key); }
                                AeJGJ2k.Add(key, slice);
                            }
                            // A block whose cells are all null or empty runs no commands but still
                            // advances.
                            if (!allEmpty)
                            {
                                if (!aeCore.AexVY1g) { await aeCore.Aek3zyz; }
                                // Publishes the block as "ᴁ Current Table". AeyX3z is set to 1 so
                                // the settings command is not run as a command.
                                Aek3x1gV["ᴁ Current Table"] = table.AexZqV(passStart, rowsPerPass);
                                AeyX3z = 1;
                                List<List<string>> commands = new List<List<string>>();
                                for (int i = 1; i < Ae8jGZX.Count; i++)
                                {
                                    // Each pass runs on aeCore.Clone of commands 1 onward.
                                    commands.Add(aeCore.Clone(Ae8jGZX[i]));
                                }
                                AeG(false);
                                foreach (List<string> command in commands)
                                {
                                    result = await Aeqqkb(command, true, cts);
                                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) { result = aeCore.g[48]; }
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        // When not cancelled, continueOnError or a result starting
                                        // with g[107] skips the rest of this pass and moves on;
                                        // any other result is returned.
                                        if (!cts.IsCancellationRequested && (continueOnError || result.StartsWith(aeCore.g[107]))) { break; }
                                        // passStart already counts rows: with firstRow 2 and
                                        // passStart 4 this reports row 7.
                                        result = string.Concat(aeCore.g[487], (firstRow + passStart + 1).ToString(), " ", result);
                                        return result;
                                    }
                                    AeG(false);
                                }
                            }
                            AeG(false);
                            Ae7jgj9g();
                            // result is not cleared between passes, so a message from a pass ended
                            // by the break above can still be returned once the loop finishes.
                            passStart += rowsPerPass;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors during the passes are logged, and result becomes an "!Exception "
                        // message; text containing g[490] is swapped for a fixed message.
                        AeQWB5k();
                        AeG(false);
                        aeCore.AeQb0kK(aeCore.g[488], ex);
                        result = string.Concat("!Exception ", aeCore.g[489], ex?.Message);
                        if (result.Contains(aeCore.g[490])) { result = string.Concat("!Exception ", aeCore.g[491]); }
                    }
                }
                catch (Exception ex)
                {
                    AeQWB5k();
                    AeG(false);
                    aeCore.AeQb0kK(aeCore.g[492], ex);
                    result = string.Concat("!Exception ", aeCore.g[493], ex?.Message);
                    if (result.Contains(aeCore.g[490])) { result = string.Concat("!Exception ", aeCore.g[494]); }
                }
                // Returns result, which is null only when no pass set it.
                return result;
            }
            try
            {
                // Plain mode runs every command from AeyX3z to the end in order and returns the
                // first non-empty result.
                List<List<string>> commands = new List<List<string>>();
                for (int i = AeyX3z; i < Ae8jGZX.Count; i++)
                {
                    commands.Add(aeCore.Clone(Ae8jGZX[i]));
                }
                AeG(false);
                foreach (List<string> command in commands)
                {
                    string commandResult = await Aeqqkb(command, true, cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(commandResult)) { commandResult = aeCore.g[48]; }
                    if (!string.IsNullOrEmpty(commandResult)) { return commandResult; }
                    AeG(false);
                }
                AeG(false);
                // After every command has succeeded, Ae7jgj9g is called and null is returned.
                Ae7jgj9g();
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and returned as an "!Exception " message, with the same
                // g[490] swap as table mode.
                AeQWB5k();
                AeG(false);
                aeCore.AeQb0kK(aeCore.g[495], ex);
                string message = string.Concat("!Exception ", aeCore.g[496], ex?.Message);
                if (message.Contains(aeCore.g[490])) { message = string.Concat("!Exception ", aeCore.g[494]); }
                return message;
            }
        }
        #endregion

        #region Embedded Formula Methods
        /// <summary>
        /// Builds a query from g[352] and the lowercased argument and passes it to AeQ8yBk with the
        /// list and the numbers 700 and 800. On cancellation it returns the list it was given,
        /// which may be null.
        /// </summary>
        internal async Task<List<string>> Ae1k7gk1w(string Ae0vW2xw, CancellationTokenSource cts, List<string> Ae1k7gk1w = null)
        {
            if (cts.IsCancellationRequested) return Ae1k7gk1w;
            if (!aeCore.AexVY1g)
            {
                await aeCore.Aek3zyz;
            }
            // A null list is replaced by an empty one before it is passed on.
            if (Ae1k7gk1w == null) { Ae1k7gk1w = []; }
            List<string> results = [];
            try
            {
                string query = string.Concat(aeCore.g[352], Ae0vW2xw.ToLower());
                results = await this.AeQ8yBk(query, Ae1k7gk1w, 700, 800, cts);
            }
            catch (Exception ex)
            {
                aeCore.AeQb0kK(aeCore.g[353], ex);
                string errorMessage = string.Concat("!Error ", aeCore.g[354], ex?.Message);
                // An exception is logged and its message appended to results, which is still the
                // empty list when AeQ8yBk threw before returning.
                results.Add(errorMessage);
            }
            return results;
        }
        #endregion
    }
}
