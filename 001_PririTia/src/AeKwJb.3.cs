/*
 * Exposes bindable properties that raise PropertyChanged, and keeps AeqZkb, a list of Aexqx5v
 * items, in step with Aej8gZy, a list of entries that are lists of strings: each item is named by
 * its entry's first string, and its Background is chosen from selection state and the position
 * Ae0y1x9q. Selection drives most other methods: index helpers find selected items, Ae7by and
 * Ae2kJ shift the selected entries one place up or down and hand the new order to AejbW2x, and the
 * string methods join or convert the selected entries. The async methods check the cancellation
 * source and, while raldaDex.AeXvG2k is false, await raldaDex.AeK4z6wy before touching shared
 * data. AeX6w runs the main sequence: it checks the input, recolours, runs AeqB9vW and AeyGJ,
 * reports the result and then always runs the cleanup awaits in its finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia
{
    public partial class AeKwJb : System.ComponentModel.INotifyPropertyChanged
    {
        //
        // Summary:
        //     Notifies clients that a property value has changed.
        public event PropertyChangedEventHandler PropertyChanged;

        public System.Collections.ObjectModel.ObservableCollection<string> Aej1gw
        {
            get
            {
                return (Aeq5g0v);
            }
            set
            {
                Aeq5g0v = value;
                // Unlike the other setters there is no equality check, so assigning the same
                // collection again still raises PropertyChanged.
                OnPropertyChanged("Aej1gw");
            }
        }

        public System.Windows.Media.Brush Ae9jW
        {
            get
            {
                return (Aeb0q);
            }
            set
            {
                if (Aeb0q != value)
                {
                    Aeb0q = value;
                    OnPropertyChanged("Ae9jW");
                }
            }
        }

        public string AegQ
        {
            get
            {
                return (this.Aebz);
            }
            set
            {
                if (this.Aebz != value)
                {
                    this.Aebz = value;
                    OnPropertyChanged("AegQ");
                }
            }
        }

        public string Ae3xyZ
        {
            get
            {
                // Null is read back as an empty string, so AeX6w and Aez can call StartsWith
                // without a null check; the setter compares against the raw field, so setting an
                // empty string while the field is null still raises a change.
                return (Aej7bj != null) ? Aej7bj : string.Empty;
            }
            set
            {
                if (Aej7bj != value)
                {
                    Aej7bj = value;
                    OnPropertyChanged("Ae3xyZ");
                }
            }
        }

        public string Ae2y3v
        {
            get
            {
                return (Aeq5j8v != null) ? Aeq5j8v : string.Empty;
            }
            set
            {
                if (Aeq5j8v != value)
                {
                    Aeq5j8v = value;
                    OnPropertyChanged("Ae2y3v");
                }
            }
        }

        /// <summary>
        /// Gets or sets a Boolean value to check for selected code lines existence
        /// </summary>
        public bool Aex7y
        {
            get
            {
                return (Ae1j3x);
            }
            set
            {
                if (Ae1j3x != value)
                {
                    Ae1j3x = value;
                    OnPropertyChanged("Aex7y");
                }
            }
        }

        public bool AeJ6y
        {
            get
            {
                return (AeQ5v);
            }
            set
            {
                if (AeQ5v != value)
                {
                    AeQ5v = value;
                    OnPropertyChanged("AeJ6y");
                }
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="name">Name of the changed property</param>
        public virtual void OnPropertyChanged(string name)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Returns at once if cancellation was already requested. A missing AegQ or a null or empty
        /// Aej8gZy is reported through AeVq1g with g[144], and nothing else runs, not even the
        /// finally cleanup, because the try starts later.
        /// </summary>
        private async Task AeX6w(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return;
            }

            if (string.IsNullOrEmpty(AegQ) || Aej8gZy == null || Aej8gZy.Count == 0)
            {
                AeVq1g(raldaDex.g[144]);
                return;
            }

            // While raldaDex.AeXvG2k is false this awaits raldaDex.AeK4z6wy; the same gate is
            // repeated after the steps below that change shared data.
            if (!raldaDex.AeXvG2k)
            {
                await raldaDex.AeK4z6wy;
            }

            // Recolours the list before the run; AeKKjB is then cleared and a 45 ms pause passes
            // before the gate is checked again.
            Aez();
            AeKKjB = false;
            await Task.Delay(45);
            if (!raldaDex.AeXvG2k)
            {
                await raldaDex.AeK4z6wy;
            }

            try
            {
                if (!string.IsNullOrEmpty(Ae3xyZ))
                {
                    // A status beginning with '!' resets the position to -1, so in Aez no item
                    // lies before or at the position and every unselected item takes the default
                    // background g[111].
                    if (Ae3xyZ.StartsWith(char.ToString('!')))
                        this.Ae0y1x9q = -1;
                }

                AeVq1g(AevkYV);
                await AeqB9vW(cts);
                // Clears the selection, and recolours through Aez, after AeqB9vW and before AeyGJ
                // produces the result.
                Aeq3z();
                await Task.Delay(45);
                try
                {
                    string result = await AeyGJ(cts);
                    // A cancellation during AeyGJ replaces whatever it returned with g[48], so
                    // that text is what gets reported and recorded.
                    if (cts.IsCancellationRequested)
                    {
                        result = raldaDex.g[48];
                    }

                    if (string.IsNullOrEmpty(result)) AeVq1g(raldaDex.g[109]); else AeVq1g(result);
                    Ae0g(false);
                    // Only a non-empty result is collected; Ae9jzGw goes to raldaDex.AeqwKW as an
                    // array and is cleared afterwards so the next run starts empty.
                    if (!string.IsNullOrEmpty(result)) Ae9jzGw.Add(result);
                    raldaDex.AeqwKW(raldaDex.g[145], Ae9jzGw?.ToArray());
                    Ae9jzGw.Clear();
                }
                catch (Exception ex)
                {
                    // Only failures from AeyGJ through the hand-off are caught here; an exception
                    // from AeqB9vW or Aeq3z is not caught and propagates once the finally block
                    // has run.
                    raldaDex.AeqBKq(raldaDex.g[146], ex);
                    AeVq1g(ex.Message);
                }
            }
            finally
            {
                // Runs on success, error or cancellation: AeQbj, then raldaDex.AeQy5bz, then the
                // gate once more.
                await AeQbj(cts);
                await raldaDex.AeQy5bz();
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }
            }
        }

        /// <summary>
        /// Returns the index of the first selected item, or -1 when none is; an exception also
        /// yields -1, because result is set only just before the break.
        /// </summary>
        private int Aeb()
        {
            int result = -1;
            try
            {
                for (int i = 0; i < AeqZkb.Count; i += 1)
                {
                    if ((AeqZkb[i].IsSelected))
                    {
                        result = i;
                        break;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Rebuilds AeqZkb from scratch, so every item starts unselected with background g[111]; an
        /// exception ends the loop silently and keeps the items added so far.
        /// </summary>
        internal void Aeyj()
        {
            try
            {
                AeqZkb.Clear();
                for (int i = 0; i < Aej8gZy.Count; i += 1)
                {
                    string name = Aej8gZy[i][0];
                    // Strips a leading "FUNCTION " in any case, so "function Foo" becomes "Foo".
                    if ((name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }

                    AeqZkb.Add(new Aexqx5v(name, false, raldaDex.g[111]));
                }

                if (AeqZkb.Count > 0) AeqZkb[0].IsSelected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Syncs AeqZkb in place so existing items keep their selection and background: items are
        /// appended for new entries and renamed when the name changed. The list is cleared only
        /// when it has more items than there are entries. Example: 3 items and 4 entries appends
        /// one; 5 items and 4 entries clears and adds four fresh items.
        /// </summary>
        internal void Aex()
        {
            try
            {
                if (AeqZkb.Count > Aej8gZy.Count) AeqZkb.Clear();
                for (int i = 0; i < Aej8gZy.Count; i += 1)
                {
                    string name = Aej8gZy[i][0];
                    if ((name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase)))
                    {
                        name = name.Substring("FUNCTION ".Length);
                    }

                    if (AeqZkb.Count <= i)
                    {
                        AeqZkb.Add(new Aexqx5v(name, false, raldaDex.g[111]));
                    }
                    else if (AeqZkb[i].Name != name)
                    {
                        AeqZkb[i].Name = name;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deselects every item and then recolours through Aez, which also sets Aex7y to false
        /// since nothing is selected.
        /// </summary>
        internal void Aeq3z()
        {
            try
            {
                for (int i = 0; i < AeqZkb.Count; i += 1)
                {
                    if ((AeqZkb[i].IsSelected))
                        AeqZkb[i].IsSelected = false;
                }
            }
            catch
            {
            }

            Aez();
        }

        /// <summary>
        /// Chooses each background in priority order: selected gives g[153], before position
        /// Ae0y1x9q gives g[154], at the position depends on the status prefix, otherwise g[111].
        /// Example: with Ae0y1x9q = 2 and no selection, items 0 and 1 get g[154], item 2 a status
        /// colour and items 3 onward g[111].
        /// </summary>
        internal void Aez()
        {
            try
            {
                bool anySelected = false;
                for (int i = 0; i < AeqZkb.Count; i += 1)
                {
                    string current = AeqZkb[i].Background;
                    string background = raldaDex.g[111];
                    if (AeqZkb[i].IsSelected)
                    {
                        background = raldaDex.g[153];
                        anySelected = true;
                    }
                    else if (i < Ae0y1x9q)
                    {
                        background = raldaDex.g[154];
                    }
                    else if (i == Ae0y1x9q)
                    {
                        // At the position, an empty status and any status matching neither '!' nor
                        // the g[107] prefix both give g[155].
                        if (string.IsNullOrEmpty(Ae3xyZ))
                        {
                            background = raldaDex.g[155];
                        }
                        else if (Ae3xyZ.StartsWith(char.ToString('!')))
                        {
                            background = raldaDex.g[156];
                        }
                        else if (Ae3xyZ.StartsWith(raldaDex.g[107]))
                        {
                            background = raldaDex.g[157];
                        }
                        else
                        {
                            background = raldaDex.g[155];
                        }
                    }

                    // Assigns only when the value differs, leaving unchanged items untouched.
                    if (current != background)
                        AeqZkb[i].Background = background;
                }

                // Aex7y ends true only when at least one item is selected; if an exception stops
                // the loop it is not updated.
                Aex7y = anySelected;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the first selected item after position Ae0y1x9q, searching from 0 when the
        /// position is -1; -1 means none was found.
        /// </summary>
        internal int Ae2y()
        {
            int result = -1;
            try
            {
                for (int i = Ae0y1x9q + 1; i < AeqZkb.Count; i++)
                {
                    if (AeqZkb[i].IsSelected)
                    {
                        result = i;
                        break;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Collects every selected index in ascending order; unlike its neighbours it has no
        /// try/catch.
        /// </summary>
        private List<int> AeqQ()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < AeqZkb.Count; i += 1)
            {
                if ((AeqZkb[i].IsSelected))
                {
                    result.Add(i);
                }
            }

            return result;
        }

        /// <summary>
        /// Moves each selected run up one place in a forward walk: when entry i+1 is selected and i
        /// is not, entry i is held and the selected entries are emitted in its place until an
        /// unselected index comes, where the held entry is put down. Example: A B C D with {1,2}
        /// gives B C A D and returns [0,1], the new indices of the entries that moved. If nothing
        /// moves, as with only index 0 selected, the selection is returned unchanged.
        /// </summary>
        internal async Task<List<int>> Ae7by(List<int> selected, CancellationTokenSource cts)
        {
            List<int> moved = new List<int>();
            if (cts.IsCancellationRequested) return moved;
            if (!raldaDex.AeXvG2k)
            {
                await raldaDex.AeK4z6wy;
            }

            // With no selection or fewer than two entries nothing can move, so the empty list is
            // returned.
            if (selected.Count < 1) return moved;
            if (Aej8gZy.Count < 2) return moved;
            bool changed = false;
            List<string> held = new List<string>();
            List<List<string>> reordered = new List<List<string>>();
            for (int i = 0; i < Aej8gZy.Count; i += 1)
            {
                if (held.Count == 0)
                {
                    if (i == Aej8gZy.Count - 1)
                    {
                        reordered.Add(raldaDex.Clone(Aej8gZy[i]));
                    }
                    else if (selected.Contains(i + 1) && !selected.Contains(i))
                    {
                        held = raldaDex.Clone(Aej8gZy[i]);
                        reordered.Add(raldaDex.Clone(Aej8gZy[i + 1]));
                        moved.Add(i);
                        changed = true;
                    }
                    else
                    {
                        reordered.Add(raldaDex.Clone(Aej8gZy[i]));
                    }
                }
                else if (i == Aej8gZy.Count - 1)
                {
                    // Reaching the last index while holding an entry means the selected run
                    // reached the end, so the held entry goes last: A B C with {2} gives A C B.
                    reordered.Add(raldaDex.Clone(held));
                    held.Clear();
                    changed = true;
                }
                else if (selected.Contains(i + 1))
                {
                    reordered.Add(raldaDex.Clone(Aej8gZy[i + 1]));
                    moved.Add(i);
                    changed = true;
                }
                else
                {
                    reordered.Add(raldaDex.Clone(held));
                    held.Clear();
                    changed = true;
                }
            }

            if (changed)
            {
                // Only a changed order is written back: the reordered list goes to AejbW2x.Ae2qjkB
                // with Ae5jQ8zg, then Ae9g4zk runs, the gate is checked and AeQxQg(Ae5jQ8zg) is
                // called.
                await AejbW2x.Ae2qjkB(Ae5jQ8zg, reordered, cts);
                await AejbW2x.Ae9g4zk(cts);
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }

                AeQxQg(Ae5jQ8zg);
            }
            else
            {
                moved = new List<int>(selected);
            }

            return moved;
        }

        /// <summary>
        /// Mirror of Ae7by that walks backward and inserts at the front, moving selected runs down
        /// one place. Example: A B C D with {2} gives A B D C and returns [3].
        /// </summary>
        internal async Task<List<int>> Ae2kJ(List<int> selected, CancellationTokenSource cts)
        {
            List<int> moved = new List<int>();
            if (cts.IsCancellationRequested) return moved;
            if (!raldaDex.AeXvG2k)
            {
                await raldaDex.AeK4z6wy;
            }

            if (selected.Count < 1) return moved;
            if (Aej8gZy.Count < 2) return moved;
            bool changed = false;
            List<string> held = new List<string>();
            List<List<string>> reordered = new List<List<string>>();
            for (int i = Aej8gZy.Count - 1; i >= 0; i -= 1)
            {
                if (held.Count == 0)
                {
                    if (i == 0)
                    {
                        reordered.Insert(0, raldaDex.Clone(Aej8gZy[i]));
                    }
                    else if (selected.Contains(i - 1) && !selected.Contains(i))
                    {
                        held = raldaDex.Clone(Aej8gZy[i]);
                        reordered.Insert(0, raldaDex.Clone(Aej8gZy[i - 1]));
                        moved.Add(i);
                        changed = true;
                    }
                    else
                    {
                        reordered.Insert(0, raldaDex.Clone(Aej8gZy[i]));
                    }
                }
                else if (i == 0)
                {
                    reordered.Insert(0, raldaDex.Clone(held));
                    held.Clear();
                    changed = true;
                }
                else if (selected.Contains(i - 1))
                {
                    reordered.Insert(0, raldaDex.Clone(Aej8gZy[i - 1]));
                    moved.Add(i);
                    changed = true;
                }
                else
                {
                    reordered.Insert(0, raldaDex.Clone(held));
                    held.Clear();
                    changed = true;
                }
            }

            if (changed)
            {
                await AejbW2x.Ae2qjkB(Ae5jQ8zg, reordered, cts);
                await AejbW2x.Ae9g4zk(cts);
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }

                AeQxQg(Ae5jQ8zg);
            }
            else
            {
                moved = new List<int>(selected);
            }

            return moved;
        }

        /// <summary>
        /// Concatenates the lines of each selected entry in the order of the selected list, joined
        /// by g[158]; indices at or past the end of Aej8gZy are skipped. Returns null when the
        /// selection is empty or cancellation was requested.
        /// </summary>
        internal async Task<string> AeB2v(List<int> selected, CancellationTokenSource cts)
        {
            string result = null;
            if (selected.Count == 0) return result;
            if (cts.IsCancellationRequested) return result;
            if (!raldaDex.AeXvG2k)
            {
                await raldaDex.AeK4z6wy;
            }

            List<string> lines = new List<string>();
            foreach (int index in selected)
            {
                if (Aej8gZy.Count >= index + 1)
                    lines.AddRange(Aej8gZy[index]);
            }

            result = string.Join(raldaDex.g[158], lines);
            lines?.Clear();

            return result;
        }

        /// <summary>
        /// Walks the selection as AeB2v does, but each entry first passes through ae4y2.Ae155x with
        /// a value built by Ae1y2.Ae1y2 from g[117] and g[55]; an exception is logged under g[148]
        /// and null is returned.
        /// </summary>
        internal async Task<string> AeQ4q4k(List<int> selected, CancellationTokenSource cts)
        {
            string result = null;
            try
            {
                if (selected.Count == 0) return result;
                if (cts.IsCancellationRequested) return result;
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }

                List<string> lines = new List<string>();
                foreach (int index in selected)
                {
                    if (Aej8gZy.Count >= index + 1)
                        lines.AddRange(ae4y2.Ae155x(Aej8gZy[index], Ae1y2.Ae1y2(raldaDex.g[117], raldaDex.g[55])));
                }

                result = string.Join(raldaDex.g[158], lines);
                lines?.Clear();
            }
            catch (Exception ex)
            {
                raldaDex.AeqBKq(raldaDex.g[148], ex);
            }

            return result;
        }

        /// <summary>
        /// Hands the selection and the entries, converted by ae4y2.Aezj6w, to raldaDex.AeYjRq with
        /// 100000 and g[159]; returns null on an empty selection, on cancellation or after an error
        /// logged under g[150].
        /// </summary>
        internal async Task<string> Aexv(List<int> selected, CancellationTokenSource cts)
        {
            string result = null;
            try
            {
                if (selected.Count == 0) return result;
                if (cts.IsCancellationRequested) return result;
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }

                result = raldaDex.AeYjRq(cts, 100000, Ao1z0x.Aexqx5v(), raldaDex.g[159], selected, ae4y2.Aezj6w(Aej8gZy));
            }
            catch (Exception ex)
            {
                raldaDex.AeqBKq(raldaDex.g[150], ex);
            }

            return result;
        }

        /// <summary>
        /// Starts from g[12], so cancellation or an error returns that value. The index matters
        /// only as -1, which passes g[77] in place of null.
        /// </summary>
        internal async Task<string> AeK1x5y(int index, List<string> lines, CancellationTokenSource cts)
        {
            string result = raldaDex.g[12];
            try
            {
                if (cts.IsCancellationRequested) return result;
                if (!raldaDex.AeXvG2k)
                {
                    await raldaDex.AeK4z6wy;
                }

                result = raldaDex.AeYjRq(cts, 100001, Ao1z0x.Aexqx5v(), (index == -1) ? raldaDex.g[77] : null, 0, lines, AeAr22fg.Ae0j6q(), AeQwv4k.AeqB3p());
            }
            catch (Exception ex)
            {
                raldaDex.AeqBKq(raldaDex.g[151], ex);
            }

            // Runs on every path, including cancellation and error, passing whatever result holds
            // to Ao1z0x.Ae1ynw with g[116].
            Ao1z0x.Ae1ynw(raldaDex.g[116], result);
            return result;
        }
    }
}
