/*
 * Two async handlers share the same guards. Each returns on cancellation, reports g[144] through
 * AekGW when AeGZ is empty, and otherwise resets AeK5jbk and clears AekGW before acting on
 * AejV9w9q for the AejZxY name. Ae7Q3d hands AejZxY's rows to Ae6qQG8j under a name from a dialog.
 * Ae6kVm, after an OK answer, calls Ae1ybk and selects the first name left.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{

  public partial class AekBvg: INotifyPropertyChanged
  {
    private async Task Ae7Q3d(CancellationTokenSource cts)
    {
      if (cts.IsCancellationRequested)
      {
        return;
      }

      if (string.IsNullOrEmpty(this.AeGZ))
      {
        this.AekGW(raldaDex.g[144]);
        return;
      }

      this.AeK5jbk = false;
      this.AekGW(string.Empty);

      AeJjXj dialog= new AeJjXj(this.AejZxY);
      dialog.ShowDialog();

      if (dialog.DialogResult== System.Windows.Forms.DialogResult.OK)
      {
        string newName = dialog.AeJ3b3gb();

        // A blank dialog result falls back to AejV9w9q.AeJ0kz7b.
        if (string.IsNullOrEmpty(newName))
        {
          newName = this.AejV9w9q.AeJ0kz7b;
        }

        this.AeYzK = -1;

        // Keeping the same name skips every store call; only AeqVGZ runs.
        if (newName != this.AejZxY)
        {
          // If AeQKj1b accepts the new name, only the g[112]/g[113] message is shown and nothing
          // changes.
          if (this.AejV9w9q.AeQKj1b(newName))
          {
            this.Ae3v9zjZ.AejyjK(raldaDex.g[112], raldaDex.g[113]);
          }
          else
          {
            // Rows are read under the old name before Ae1ybk is called with that name.
            List<List<string>> rows = raldaDex.Clone(this.AejV9w9q.Ae1jZx2k[this.AejZxY]);
            await this.AejV9w9q.Ae6qQG8j(newName, rows, cts);

            await this.AejV9w9q.Ae1ybk(this.AejZxY, cts);

            await this.AejV9w9q.AeW6b8g(cts);
            await this.AeQ3vy(cts);

            if (!(raldaDex.AeXkbj))
            {
              await raldaDex.Aex3gKZ;
            }
            
            this.AeqJb9x(newName);
          }

          newName = null;
        }
      }

      // Runs even when the dialog was not confirmed.
      await this.AeqVGZ(cts);

      if (!(raldaDex.AeXkbj))
      {
        await raldaDex.Aex3gKZ;
      }
    }

    private async Task Ae6kVm(CancellationTokenSource cts)
    {
      if (cts.IsCancellationRequested)
      {
        return;
      }

      if (string.IsNullOrEmpty(this.AeGZ))
      {
        this.AekGW(raldaDex.g[144]);
        return;
      }

      this.AeK5jbk = false;
      this.AekGW(string.Empty);

      if (await this.Ae3v9zjZ.AeQY7yx(raldaDex.g[146], cts) == "OK")
      {
        this.AeYzK = -1;

        await this.AejV9w9q.Ae1ybk(this.AejZxY,  cts);

        List<string> names = this.AejV9w9q.AeqQ9jk();

        if (!(raldaDex.AeXkbj))
        {
          await raldaDex.Aex3gKZ;
        }

        // An empty name list selects null.
        if (names.Count > 0)
        {
          this.AeqJb9x(names[0]);
        }
        else
        {
          this.AeqJb9x(null);
        }

        names = null;
      }

      if (!(raldaDex.AeXkbj))
      {
        await raldaDex.Aex3gKZ;
      }
    }
  }
}
