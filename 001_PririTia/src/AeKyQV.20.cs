using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class AeKyQV : INotifyPropertyChanged
{
    private async Task RunCurrentStepAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        if (string.IsNullOrEmpty(AegZ))
        {
            Aek6g3w(raldaDex.g[147]);
            return;
        }

        Aek3xQ9w = true;
        await Task.Delay(45);

        if (!raldaDex.Ae2x1vZW)
            await raldaDex.Ae6xGGQ;

        try
        {
            if (!string.IsNullOrEmpty(Ae1xv1y) && Ae1xv1y.StartsWith(char.ToString('!')))
            {
                Ae6y1z8y = -1;
            }

            Aek6g3w(Ae1v9xvY);

            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            int stepIndex = Aey();
            // Aey() returning -1 falls back to Ae6y1z8y, so after a '!' prefix the step index
            // stays -1.
            if (stepIndex == -1) stepIndex = Ae6y1z8y;
            await Task.Delay(45);
            string message = null;
            // An exception from Ae6jQG leaves message null, so g[109] is shown and nothing is
            // added to Aejzb6z.
            try
            {
                message = await Ae6jQG(stepIndex, cts);
                // A run that was cancelled with no result reports g[48] instead of the generic
                // g[109].
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(message))
                    message = raldaDex.g[48];
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(message))
            {
                Aek6g3w(raldaDex.g[109]);
            }
            else
            {
                Aek6g3w(message);
            }

            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Ae8j();

            if (!string.IsNullOrEmpty(message))
                Aejzb6z.Add(message);

            raldaDex.AeQWZG(raldaDex.g[148], Aejzb6z?.ToArray());

            // Emptied after each report so the next run sends only its own messages.
            Aejzb6z.Clear();
        }
        finally
        {
            raldaDex.Aej9bBv();

            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Aez();
        }
    }

    /// <summary>
    /// Returns null when already cancelled or when Ae2jBjj is null.
    /// </summary>
    private async Task<string> GetStepOutputAsync(bool primaryMode, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return null;

        string output = null;
        if (Ae2jBjj != null)
        {
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            output = primaryMode
                ? await Ae2jBjj.Aek9q9j(false, cts)
                : await Ae2jBjj.Aew0v0g(false, cts);
        }

        return output;
    }

    private async Task RunAllStepsAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return;
        // All steps need both AegZ and at least one entry in Ae0j4wxg.
        if (string.IsNullOrEmpty(AegZ) || Ae0j4wxg == null || Ae0j4wxg.Count == 0)
        {
            Aek6g3w(raldaDex.g[144]);
            return;
        }

        if (!raldaDex.Ae2x1vZW)
            await raldaDex.Ae6xGGQ;

        Aez();
        Aek3xQ9w = false;

        await Task.Delay(45);

        if (!raldaDex.Ae2x1vZW)
            await raldaDex.Ae6xGGQ;

        try
        {
            if (!string.IsNullOrEmpty(Ae1xv1y) && Ae1xv1y.StartsWith(char.ToString('!')))
            {
                Ae6y1z8y = -1;
            }

            Aek6g3w(Ae1v9xvY);

            await Aeq9bQ1g(cts);
            AeQZ();
            await Task.Delay(45);

            try
            {
                string message = await Ae4y4bY(cts);
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(message))
                    message = raldaDex.g[48];

                if (string.IsNullOrEmpty(message))
                {
                    Aek6g3w(raldaDex.g[109]);
                }
                else
                {
                    Aek6g3w(message);
                }

                Ae5g(false);

                if (!string.IsNullOrEmpty(message))
                {
                    Aejzb6z.Add(message);
                }

                raldaDex.AeQWZG(raldaDex.g[145], Aejzb6z?.ToArray());
                Aejzb6z.Clear();
            }
            catch (Exception e)
            {
                raldaDex.AeqbzQ(raldaDex.g[146], e);
                Aek6g3w(e?.Message);
            }
        }
        finally
        {
            // AeQv1g runs even when the run was cancelled or threw.
            await AeQv1g(cts);
            raldaDex.Aej9bBv();

            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;
        }
    }

    private async Task<bool> RefreshStepResultsAsync(CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return false;

        // When the step-results sheet is selected, only Aeq3qG4g runs. The method returns false
        // only when already cancelled.
        if (SelectedSheet == "ᴁ Step Results")
        {
            await Aeq3qG4g(cts);
            return true;
        }

        if (!raldaDex.Ae2x1vZW)
            await raldaDex.Ae6xGGQ;

        if (Ae2jBjj?.Ae0jkK9x != null)
        {
            await Ae2jBjj.Aej2z4kw(true, cts);
            await Ae2jBjj.AeBZv(null, cts);
        }

        return true;
    }
}
