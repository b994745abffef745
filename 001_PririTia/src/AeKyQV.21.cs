/*
 * Runs single-pass asynchronous actions for this partial class and reports each outcome as a
 * status string through Aek6g3w. AeUEZ takes the last string of the selected entry in Ae0j4wxg.
 * When that string carries the g[151] prefix, AeUEZ runs the rest through AeJY9yb, saves a changed
 * list with AeKj4z and refreshes the tooltip from Ae6jQG. Aeq8Y2 fetches a tooltip through Aeb6v,
 * and Aex4YW lets the user pick a new path in a modal dialog and moves the current entry to it;
 * both end by awaiting Aeq9bQ1g. All three stop early with g[147] when AegZ is empty, and many
 * awaits are followed by a wait on raldaDex.Ae6xGGQ whenever raldaDex.Ae2x1vZW is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia {
    public partial class AeKyQV: INotifyPropertyChanged
  {

    private async Task AeUEZ(CancellationTokenSource cts)
    {
      // The loop runs at most once, because every path ends in break; it skips the work if
      // cancellation was already requested and gives the early exits a shared way out.
      while (!cts.IsCancellationRequested)
      {
#pragma warning disable CS0162
        if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        if (string.IsNullOrEmpty(this.AegZ))
        {
          this.Aek6g3w(raldaDex.g[147]);
          break;
        }

        this.Aek3xQ9w = true;
        try
        {
          this.Aek6g3w(string.Empty);

          // The items are copied into a new list, so the original list at Ae0j4wxg[selectedIndex]
          // stays intact for the comparison after the command runs.
          var items = new List<string>();
          var selectedIndex = this.Aeb();
          // Aeb returns -1 when nothing is selected; the list then stays empty and is reported as
          // g[150].
          if (selectedIndex != -1)
          {
            foreach (var s in this.Ae0j4wxg[selectedIndex])
            {
              items.Add(s);
            }
          }

          if (items.Count == 0)
          {
            this.Aek6g3w(raldaDex.g[150]);
            break;
          }

          // Only the last string is acted on; a null last element becomes empty and falls through
          // to the g[152] message.
          var currentItem = items[^1] ?? string.Empty;
          var value1 = currentItem;

          if (value1.StartsWith(raldaDex.g[151]))
          {
            // A marker above the selection is reset, so selection 2 with Ae6y1z8y at 5 becomes -1,
            // and the check below then passes because 2 > 0 and 2 > -1.
            if (selectedIndex < this.Ae6y1z8y)
            {
              this.Ae6y1z8y = -1;
            }
            if (selectedIndex > 0 && selectedIndex > this.Ae6y1z8y)
            {
              this.Aek6g3w(this.Ae1v9xvY);
              await Task.Delay(45);
              try
              {
                // A non-empty tooltip for the preceding entry stops the run before the command
                // executes; exceptions are swallowed and the run continues.
                var tooltip = await this.Ae6jQG(selectedIndex - 1, cts);
#pragma warning disable CS0162
                if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
                // A cancellation that yields no text is still reported, as g[48].
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(tooltip)) tooltip = raldaDex.g[48];
                if (!string.IsNullOrEmpty(tooltip))
                {
                  this.Aek6g3w(tooltip);
                  break;
                }
                tooltip = null;
              }
              catch { }
            }
            this.Aez();
            var command = currentItem.Substring(raldaDex.g[151].Length);
            items = await this.AeJY9yb(command, items, cts);
#pragma warning disable CS0162
            if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
            if (items is null || items.Count == 0)
            {
              this.Aek6g3w(raldaDex.g[48]);
              break;
            }

            // A single result starting with '!' is treated as a message, shown, and not saved.
            if (items is not null && items.Count == 1 && items[0] != null &&
                items[0].StartsWith(char.ToString('!')))
            {
              this.Aek6g3w(items[0]);
              break;
            }

            // Any difference marks the list changed: old ["a","b"] against new ["a","c"] differs
            // at i = 1, and a two-item list against a three-item list differs by count.
            var dirty = false;
            var oldItems = this.Ae0j4wxg[selectedIndex];
            if (items.Count == oldItems.Count)
            {
              for (var i = 0; i < oldItems.Count; i++)
              {
                if (oldItems[i] != items[i])
                {
                  dirty = true;
                }
              }
            }
            else
            {
              dirty = true;
            }

            if (dirty)
            {
              // Saving happens only on change, and AeQJy5w is then called with the current
              // AejZ6yq.
              await this.AeKj4z(selectedIndex, items, cts);
#pragma warning disable CS0162
              if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
              this.AeQJy5w(this.AejZ6yq);
            }

            this.AeQZ();

            // Ae1v9xvY is shown for 45 ms, then replaced by the tooltip for the selected index, or
            // cleared when there is none.
            this.Aek6g3w(this.Ae1v9xvY);
            await Task.Delay(45);
            try
            {
              var tooltip = await this.Ae6jQG(selectedIndex, cts);
#pragma warning disable CS0162
              if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
              if (cts.IsCancellationRequested && string.IsNullOrEmpty(tooltip)) tooltip = raldaDex.g[48];
              if (!string.IsNullOrEmpty(tooltip))
              {
                this.Aek6g3w(tooltip);
              }
              else
              {
                this.Aek6g3w(string.Empty);
              }
              tooltip = null;
            }
            catch { }
            this.Aez();

            items = null;
            currentItem = null;
          }
          else
          {
            this.Aek6g3w(raldaDex.g[152]);
            break;
          }
        }
        finally
        {
#pragma warning disable CS0162
          // The finally block also runs on every break inside the try, so the gate is awaited on
          // each exit.
          if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        }
        break;
      }
    }

    private async Task Aeq8Y2(CancellationTokenSource cts)
    {
      while (!cts.IsCancellationRequested)
      {
#pragma warning disable CS0162
        if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        if (string.IsNullOrEmpty(this.AegZ))
        {
          this.Aek6g3w(raldaDex.g[147]);
          break;
        }
        // Aeq8Y2 sets Aek3xQ9w to false, while AeUEZ sets it to true.
        this.Aek3xQ9w = false;
        this.Aek6g3w(string.Empty);

        var selectedIndex = this.Aeq6q();
        string tooltip;
        tooltip = await this.Aeb6v(selectedIndex, cts);
#pragma warning disable CS0162
        if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        this.Ae6y1z8y = -1;
        if (!string.IsNullOrEmpty(tooltip))
        {
          this.Aek6g3w(tooltip);
        }

        await this.Aeq9bQ1g(cts);
#pragma warning disable CS0162
        if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        this.Aez();
        break;
      }
    }

    private async Task<int> GetValueOnMainContextAsync()
    {
#pragma warning disable CS0162
      if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
      // Waits on the same gate before returning Aey.
      return this.Aey();
    }

    private async Task Aex4YW(CancellationTokenSource cts)
    {
      while (!cts.IsCancellationRequested)
      {
        if (string.IsNullOrEmpty(this.AegZ))
        {
          this.Aek6g3w(raldaDex.g[147]);
          break;
        }
        this.Aek3xQ9w = false;
        this.Aek6g3w(string.Empty);

        var ofd = new Ae5j1jbw(this.AejZ6yq);
        // ShowDialog blocks until the dialog closes, so DialogResult is read only after the user
        // chooses.
        ofd.ShowDialog();
        if (ofd.DialogResult == DialogResult.OK)
        {
          var selectedPath = ofd.AejyxG();
          if (string.IsNullOrEmpty(selectedPath))
          {
            // An empty choice falls back to Ae2jBjj.Ae0jkK9x.
            selectedPath = this.Ae2jBjj.Ae0jkK9x;
          }

          this.Ae6y1z8y = -1;

          if (selectedPath != this.AejZ6yq)
          {
            if (this.Ae2jBjj.AeQ0k7vZ(selectedPath))
            {
              // When AeQ0k7vZ accepts the path, only Ae0jY8by is called with g[115] and g[116],
              // and nothing is moved.
              this.Aevz9y3g.Ae0jY8by(raldaDex.g[115], raldaDex.g[116]);
            }
            else
            {
              // The current entry goes to AeQ3j1z9y under the new path, then Aey5b4w is called
              // with the old AejZ6yq, and AeQJy5w switches to the new path only after AeWY2k and
              // AeQv1g finish.
              var items = raldaDex.Clone(this.Ae2jBjj.AejzBy[this.AejZ6yq]);
              var caption = await this.Ae2jBjj.AeQ3j1z9y(selectedPath, items, cts);

              await this.Ae2jBjj.Aey5b4w(this.AejZ6yq, cts);
              await this.Ae2jBjj.AeWY2k(cts);
              await this.AeQv1g(cts);
#pragma warning disable CS0162
              if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
              this.AeQJy5w(selectedPath);
            }
          }
        }

        // Aeq9bQ1g runs whether or not the dialog was confirmed.
        await this.Aeq9bQ1g(cts);
#pragma warning disable CS0162
        if (!raldaDex.Ae2x1vZW) await raldaDex.Ae6xGGQ;
#pragma warning restore CS0162
        break;
      }
    }

  }
}
