/*
 * Backs a bindable view model whose property setters raise PropertyChanged, and reorders, rebuilds
 * and merges the rows held in Ae0j4wxg before writing them back to the table AejZ6yq. The move
 * methods copy every row into a new list in its new order, send that list to Ae2jBjj.AeQ3j1z9y,
 * call Ae2jBjj.AeWY2k and then, in the move methods, pass AejZ6yq to AeQJy5w. AexV and AeKj4z
 * follow the same write-then-AeWY2k order. The async methods check the shared
 * CancellationTokenSource between steps and return early when it is cancelled: an empty list from
 * the move methods, null from the others.
 */
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Threading;
using static aeCore;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged 
    {

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; the string passed must match the property name
        /// exactly for bound views to refresh.
        /// </summary>
        public virtual void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region Properties

        public ObservableCollection<string> AejgZ
        {
            get { return Aeqgq; }
            // Has no equality check, so assigning the same collection again still raises a
            // notification.
            set
            {
                Aeqgq = value;
                OnPropertyChanged("AejgZ");
            }
        }

        public string AegZ
        {
            get { return Aebz; }
            set
            {
                if (Aebz != value)
                {
                    Aebz = value;
                    OnPropertyChanged("AegZ");
                }
            }
        }

        public string Ae1xv1y
        {
            // A null backing value reads as an empty string, so bindings never receive null here.
            get { return AeJvK ?? string.Empty; }
            set
            {
                if (AeJvK != value)
                {
                    AeJvK = value;
                    OnPropertyChanged("Ae1xv1y");
                }
            }
        }

        public string Ae9y4v
        {
            get { return AeQ6j4k ?? string.Empty; }
            set
            {
                if (AeQ6j4k != value)
                {
                    AeQ6j4k = value;
                    OnPropertyChanged("Ae9y4v");
                }
            }
        }

        public Brush Aejw
        {
            get { return Aebq; }
            set
            {
                // Compares by reference, so a different Brush instance with the same colour still
                // counts as a change and notifies.
                if ((object)Aebq != (object)value)
                {
                    Aebq = value;
                    OnPropertyChanged("Aejw");
                }
            }
        }

        public bool Aexy
        {
            get { return AejX; }
            set
            {
                if (AejX != value)
                {
                    AejX = value;
                    OnPropertyChanged("Aexy");
                }
            }
        }

        public bool Ae8jY
        {
            get { return Aeqv; }
            set
            {
                if (Aeqv != value)
                {
                    Aeqv = value;
                    OnPropertyChanged("Ae8jY");
                }
            }
        }

        /// <summary>
        /// Returns the index of the first selected item after position Ae6y1z8y, or -1 when none is
        /// found. Any exception during the scan is swallowed, and the result is then -1.
        /// </summary>
        internal int Aey()
        {
            int findex = -1;

            //control currently selected editing cell
            try
            {
                // The search starts one past Ae6y1z8y, so the item at that index is never
                // returned.
                for (int iii = Ae6y1z8y + 1; iii < AeqZ0q3v.Count; iii++)
                {
                    if (AeqZ0q3v[iii].IsSelected)
                    {
                        findex = iii;
                        break;
                    }
                }
            }
            catch { }

            return findex;
        }

        /// <summary>
        /// Collects the indices of every selected item in ascending order; returns an empty list
        /// when nothing is selected.
        /// </summary>
        List<int> Aeq6q()
        {
            var selected = new List<int>();

            for (int iii = 0; iii < AeqZ0q3v.Count; iii++)
            {
                if (AeqZ0q3v[iii].IsSelected)
                {
                    selected.Add(iii);
                }
            }

            return selected;
        }

        /// <summary>
        /// Moves each selected row up by one place and returns the new indices of the rows that
        /// moved. Example: rows [A,B,C] with {1} selected gives [B,A,C] and returns [0]. A selected
        /// row at index 0 cannot move up, so {0} leaves the order unchanged.
        /// </summary>
        internal async Task<List<int>> Ae2by(List<int> AevZ8zX, CancellationTokenSource cts)
        {
            List<int> shifted = new List<int> ();

            if (cts.IsCancellationRequested)
                return shifted;

            // Waits on Ae6xGGQ before reading the rows unless Ae2x1vZW is already set.
            if (!Ae2x1vZW) await AsyncHelpers.GetAwaiter(Ae6xGGQ);

            //make sure atleast 1 item is selected
            if (AevZ8zX.Count < 1)
            {
                return shifted;
            }

            //make sure we have atleast 2 rows to move
            if (this.Ae0j4wxg.Count < 2)
            {
                return shifted;
            }

            var changed = false;
            var moving = new List<string>();
            var rows = new List<List<string>>();

            for (int iii = 0; iii < this.Ae0j4wxg.Count; iii++)
            {
                // moving holds the row displaced by the row that moved up; it is placed back once
                // the selected run ends.
                if (moving.Count == 0) //no item being currently moved
                {
                    if (iii == this.Ae0j4wxg.Count - 1) // this is the last item in Grid
                    {
                        //keep as is
                        //add iii item as-is
                        var lastRow = aeCore.Clone(this.Ae0j4wxg[iii]);
                        rows.Add(lastRow);

                    }
                    else if (AevZ8zX.Contains(iii + 1) && !AevZ8zX.Contains(iii)) //current item is not in the list, its next to an item that is
                    {
                        moving = aeCore.Clone(this.Ae0j4wxg[iii]);
                        var nextRow = aeCore.Clone(this.Ae0j4wxg[iii + 1]);
                        rows.Add(nextRow);
                        shifted.Add(iii);
                        changed = true; //recalc is required
                    }
                    else // add iii item as-is
                    {
                        var row = aeCore.Clone(this.Ae0j4wxg[iii]);
                        rows.Add(row);
                    }

                }
                else if (iii == this.Ae0j4wxg.Count - 1) //moving has item being shifted and this is last item
                {
                    var movedRow = aeCore.Clone(moving); //remaining of iii
                    rows.Add(movedRow);
                    moving.Clear();
                    changed = true; //recalc is required

                }
                else if (AevZ8zX.Contains(iii + 1)) //moving has item being shifted and this item is also being shifted
                {
                    //shift the item before current + the new item
                    var followingRow = aeCore.Clone(this.Ae0j4wxg[iii + 1]);
                    rows.Add(followingRow);
                    shifted.Add(iii);
                    changed = true; //recalc is required
                }
                else // moving has item being shifted and this item is last two store with item and clear shift
                {
                    var lastMovedRow = aeCore.Clone(moving);
                    rows.Add(lastMovedRow);
                    moving.Clear();
                    changed = true; //recalc is required

                }

            }

            //update changes to the table
            if (changed)
            {
                var updated = await Ae2jBjj.AeQ3j1z9y(this.AejZ6yq, rows, cts);

                await Ae2jBjj.AeWY2k(cts);
                
                if (!Ae2x1vZW) await AsyncHelpers.GetAwaiter(Ae6xGGQ);
                this.AeQJy5w(this.AejZ6yq);
            }
            else
            {
                // When nothing moved, the original indices are returned so the caller keeps the
                // same selection.
                shifted = new List<int>(AevZ8zX);
            }

            return shifted;

        }

        /// <summary>
        /// Moves each selected run down past the next unselected row and returns the new indices of
        /// the moved rows. Example: [A,B,C,D] with {0,1} selected gives [C,A,B,D] and returns
        /// [1,2]. A selected run at the bottom has no free row below it, so it stays in place.
        /// </summary>
        internal async Task<List<int>> Ae2kj(List<int> AevZ8zX, CancellationTokenSource cts)
        {
            List<int> shifted = new List<int>();

            if (cts.IsCancellationRequested)
                return shifted;

            if (!Ae2x1vZW) await AsyncHelpers.GetAwaiter(Ae6xGGQ);

            //make sure atleast 1 item is selected
            if (AevZ8zX.Count < 1)
            {
                return shifted;
            }

            //make sure we have atleast 2 rows to move
            if (this.Ae0j4wxg.Count < 2)
            {
                return shifted;
            }

            var changed = false;
            var moving = new List<string>();
            var rows = new List<List<string>>();

            //Loop thru all movable coluns
            for (int iii = 0; iii < this.Ae0j4wxg.Count; iii++)
            {
                if (moving.Count == 0)
                {
                    // A selected row is skipped here while any unselected row follows it. It is
                    // written later, right after the first free row below its run.
                    if (AevZ8zX.Contains(iii) && Enumerable.Range(iii + 1, this.Ae0j4wxg.Count - iii - 1).Any(k => !AevZ8zX.Contains(k))) //selected with a free row below, so it is placed after that row
                    {
                        

                    }
                    else if (AevZ8zX.Contains(iii - 1) && !AevZ8zX.Contains(iii)) // iii is not in the list.. but prev index is
                    {
                        var currentRow = aeCore.Clone(this.Ae0j4wxg[iii]);
                        rows.Add(currentRow);
                        var runStart = iii - 1;
                        while (runStart > 0 && AevZ8zX.Contains(runStart - 1)) runStart--;
                        for (int kkk = runStart; kkk < iii; kkk++)
                        {
                            rows.Add(aeCore.Clone(this.Ae0j4wxg[kkk]));
                            shifted.Add(kkk + 1);
                        }
                        changed = true;
                    }
                    else // add iii item as-is
                    {
                        var row = aeCore.Clone(this.Ae0j4wxg[iii]);
                        rows.Add(row);
                    }

                }
                else if (iii == this.Ae0j4wxg.Count - 1) //moving has item being shifted and this is last item
                {
                    var movedRow = aeCore.Clone(moving);
                    rows.Add(movedRow);
                    moving.Clear();
                    changed = true; //recalc is required

                }
                else if (AevZ8zX.Contains(iii + 1)) //moving has item being shifted and this item is also being shifted
                {
                    var followingRow = aeCore.Clone(this.Ae0j4wxg[iii + 1]);
                    rows.Add(followingRow);
                    shifted.Add(iii);
                    changed = true; //recalc is required
                }
                else // moving has item being shifted and this item is last two store with item and clear shift
                {
                    var lastMovedRow = aeCore.Clone(moving);
                    rows.Add(lastMovedRow);
                    moving.Clear();
                    changed = true; //recalc is required


                }

            }

            //update changes to the table
            if (changed)
            {
                var updated = await Ae2jBjj.AeQ3j1z9y(this.AejZ6yq, rows, cts);
                
                await Ae2jBjj.AeWY2k(cts);

                if (!Ae2x1vZW) await AsyncHelpers.GetAwaiter(Ae6xGGQ);
                this.AeQJy5w(this.AejZ6yq);
            }
            else
            {
                // Nothing moved, so the input indices are returned unchanged.
                shifted = new List<int>(AevZ8zX);
            }

            return shifted;

        }

        /// <summary>
        /// Resolves the selected items through aeCore.Ae6YB0O for table AejZ6yq and reads row 0 of
        /// each item's table from Ae44L9k. Returns aeCore.AeQnkN3 on completion and null once
        /// cancelled.
        /// </summary>
        internal async Task<string> Aeb6v(List<int> AevZ8zX, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            var original = aeCore.Clone(this.Ae0j4wxg);

#pragma warning disable CS8600, CS8625

            var selection = await aeCore.Ae6YB0O(AevZ8zX, this.AejZ6yq, cts);

            // Checked again after the await, because cancellation may have happened while the
            // selection was being resolved.
            if (cts.IsCancellationRequested)
                return null;

            //Declare error variables to capture errors
            var errors = new List<List<List<string>>>();

            //create variable latest to hold latest updates
            var latest = new List<List<List<string>>>(errors);

            var firstRows = new List<List<string>>();

            for (int iii = 0; iii < selection.AeczPQq(); iii++)
            {
                var item = selection.Ae3RJ25D(iii);
                var table = Ae44L9k(item, null);
                firstRows.Add(table.AeYkowl(0));
            }

#pragma warning restore CS8600, CS8625

            if (cts.IsCancellationRequested)
                return null;

            return aeCore.AeQnkN3;
        }

        /// <summary>
        /// Contains no await, so it runs synchronously. It returns an empty string on completion
        /// and null on cancellation, which lets callers tell the two apart.
        /// </summary>
        internal async Task<string> AeqqX(List<int> AevZ8zX, CancellationTokenSource cts)
        {

            if (cts.IsCancellationRequested)
                return null;

#pragma warning disable CS8603, CS8600

            int StartIndex = AeqL6o.AevqYX(Ae0j4wxg, AgJ29, 3, 4); //Start index for detailed errors generated curr at 6

#pragma warning restore CS8603, CS8600

            if (cts.IsCancellationRequested)
                return null;

            // Passes the current rows and AgJ29 to AeqL6o.AeQ7QL1y.
            AeqL6o.AeQ7QL1y(Ae0j4wxg, AgJ29);
            return string.Empty;

        }

        /// <summary>
        /// Builds new columns with AetuG.AeKX2BOU, records any error message and applies optional
        /// cell formatting. It then normalises the columns through AeqL6o.AVwZp, writes them to
        /// AejZ6yq and calls AeWY2k. It returns null on success and on cancellation alike.
        /// </summary>
        internal async Task<string> AexV(List<int> AevZ8zX, CancellationTokenSource cts) 
        {
            if (cts.IsCancellationRequested)
                return null;

            List<List<string>> ErrList;
            List<List<string>> NewCols = AetuG.AeKX2BOU(AeKnzpO, Ae0j4wxg[AgJ29], AeHTQ, EqVoY, lJOK, AgJZK,  out ErrList);
            
            if (cts.IsCancellationRequested)
                return null;

            // An error entry is stored in Aekxz5w only when ErrList is non-empty and
            // AeqL6o.AeY2AeIRA also returns a non-empty message.
            if (ErrList != null && ErrList.Count > 0)
            {
                string ErrColMessage = AeqL6o.AeY2AeIRA();
                if (ErrColMessage != null && ErrColMessage.Length > 0)
                {
                    Aekxz5w[g[291]] = new aeTable(g[292], g[293] + ErrColMessage);
                }
            }

            //xlwns manages image insertion and formatting use it to auto fit and format cells 
            if (g[334].Equals(AeQprT.AeV6vNO(AgJ29)[3]) && NewCols != null)
            {
                foreach (List<string> col in NewCols)
                {
                    // Only the first column whose header matches g[335] is used. Its entry at
                    // index 3 is passed on, so that column must have at least four entries.
                    if (col.Count > 0 && g[335].Equals(col[0]))
                    {
                        aeXlwnsConstructs.AgFvSh(col[3]);
                        break;
                    }
                }
            }

            if (cts.IsCancellationRequested)
                return null;

            NewCols = AeqL6o.AVwZp(NewCols);

            if (cts.IsCancellationRequested)
                return null;

            //update changes to the table
            var updated = await Ae2jBjj.AeQ3j1z9y(this.AejZ6yq, NewCols, cts);

            if (cts.IsCancellationRequested)
                return null;

            var recalculated = await Ae2jBjj.AeWY2k(cts);
            return null;
        }

        /// <summary>
        /// Merges the row AebZ4yx into the rows for record Ae9vw9kj, writes the result to AejZ6yq
        /// and calls AeWY2k. It returns null on success and on cancellation alike.
        /// </summary>
        internal async Task<string> AeKj4z(int Ae9vw9kj, List<string> AebZ4yx, CancellationTokenSource cts)
        {

            if (cts.IsCancellationRequested)
                return null;

            var record = await aeCore.Ae2jBjj.AerK4(Ae9vw9kj);

            List<string> keys;

            if (cts.IsCancellationRequested)
                return null;

            // If AeeN0Mz throws, keys becomes null and is passed to AetuG.AddN as null.
            try { keys = Ae2jBjj.AeeN0Mz(record); } catch { keys = null; }

            if (cts.IsCancellationRequested)
                return null;

            // rows is the same list object as Ae0j4wxg, not a copy. The removals and the append
            // below change Ae0j4wxg itself unless the branch below has replaced rows.
            var rows = Ae0j4wxg;

            //this is the normal row count
            var rowCount = AetuG.AddN(rows, keys);

            //create aTable to store the original and new rows
            var tables = new List<List<List<string>>>
            {
                rows
            };

            // Except for the Exploded refresh type, rows are rebuilt from AeVkoW's output. The
            // current rows are appended as the last input, after the selection's own inputs.
            if (!IgyN(0).Equals(RefreshType.Exploded))
            {
                var selection = aeCore.Ae6YB0O(AebZ4yx, Ae9vw9kj, cts);
                var inputs = selection.AeV91S().Concat(new List<List<List<List<string>>>>() { tables }).ToList();

                if (cts.IsCancellationRequested)
                    return null;

                //use executeV so non blocking socket calls wont intrrupt normal code executions
                var output = await aeCore.Ae9Gz8x9.AeVkoW(AisX, inputs, AeZb3, AeHtqL, AgcS, AgQe0, AgQP3, AgJ29, null, AehO2, EbwK4q, false, AgJV2);

                if (cts.IsCancellationRequested)
                    return null;

                // From here rows is a new list taken from table 0 of the output, so Ae0j4wxg is no
                // longer changed.
                rows = AeqL6o.AVwZp(output.AeqyB6k(0));
            }

            if (cts.IsCancellationRequested)
                return null;

            int rowslen = rows.Count;
            // Removes every row whose column 0 or column 2 matches the same column of AebZ4yx,
            // ignoring case. Example: with AebZ4yx ["x","y","z"], both ["X","q","w"] and
            // ["a","b","Z"] are removed. Every row being checked must have at least as many
            // columns as those indices.
            for (int iii = 0; iii < rowslen; iii++) 
            {
                for (int jjj = 0; jjj < AebZ4yx.Count; jjj++) 
                {
                    if (jjj == 0 || jjj == 2) 
                    {
                        if (AebZ4yx[jjj].ToLower().Equals(rows[iii][jjj].ToLower())) 
                        {
                            rows.RemoveAt(iii);
                            // Stepping iii back and shrinking rowslen makes the row that slid into
                            // slot iii get checked next, and keeps the loop bound in step with the
                            // list.
                            iii--;
                            rowslen--;
                            break;
                        }
                    }
                }
            }

            if (cts.IsCancellationRequested)
                return null;

            // AebZ4yx is appended once, replacing any matching rows removed above, and then the
            // whole list is re-sorted with the row count taken earlier from AddN.
            rows.Add(AebZ4yx);
            rows = AetuG.SortN(rows, rowCount);

            if (cts.IsCancellationRequested)
                return null;

            //update changes to the table
            var updated = await Ae2jBjj.AeQ3j1z9y(this.AejZ6yq, rows, cts);

            if (cts.IsCancellationRequested)
                return null;

            var recalculated = await Ae2jBjj.AeWY2k(cts);

            return null;

        }


        #endregion


    }
}
