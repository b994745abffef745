/*
 * Routes a tag string to one of several async operations, moves selected rows of Ae6jy2gK up one
 * place and sends the new order to AejV9w9q, and checks a tab-separated activation packet before
 * storing its connection row in Ae6jy2gK. AeQCDh and Aeq8Qf wait on raldaDex.Aex3gKZ whenever
 * raldaDex.AeXkbj is false, so later steps see its result. Aeql1I logs its exceptions and returns
 * an empty reply. AeQCDh swallows exceptions from its operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace PririTia;

public partial class AekBvg : INotifyPropertyChanged
{
    /// <summary>
    /// The g[115] tag takes its own path. Every other tag is ignored while Ae3v9zjZ.Ae8x4yVB is
    /// true. Otherwise the tag selects one database operation.
    /// </summary>
    public async Task AeQCDh(object tag)
    {
        string tagName = string.Empty;

        tagName = tag as string;

        if (tagName.Equals(raldaDex.g[115]))
        {
            Ae3v9zjZ.AeJb2qz(raldaDex.g[116]);
            Ae3v9zjZ.AeJBx5j();

            await Task.Delay(100);

            try
            {
                try
                {
                    // The finally block writes -1 back to AeYzK, so AekGW is called only if AeYzK
                    // was set since the last reset. It gets the empty string when Ae9x5vv equals
                    // g[48], and g[48] otherwise.
                    if (AeYzK > -1)
                    {
                        if (Ae9x5vv == raldaDex.g[48])
                        {
                            AekGW(string.Empty);
                        }
                        else
                        {
                            AekGW(raldaDex.g[48]);
                        }
                    }

                    // Aeq2z runs only after the pending raldaDex.Aex3gKZ work has finished.
                    if (raldaDex.AeXkbj == false)
                    {
                        await raldaDex.Aex3gKZ;
                    }

                    Aeq2z();
                }
                catch
                {

                }
            }
            finally
            {
                // These run even when the work above throws: AeYzK goes back to -1, AeK5jbk to
                // false, and AeqVGZ is awaited with Ae3v9zjZ.AeX3g6jX.
                AeYzK = -1;

                AeK5jbk = false;

                await AeqVGZ(Ae3v9zjZ.AeX3g6jX);
            }

            return;
        }

        if (Ae3v9zjZ.Ae8x4yVB == true)
        {
            return;
        }

        // The AekJ4y8x is disposed when this block ends, after the chosen operation has finished
        // awaiting. Exceptions from building it or from the operation are swallowed.
        try
        {
            using AekJ4y8x databaseInterface = new AekJ4y8x(Ae3v9zjZ.AeX3g6jX);

            // Each tag g[n] sends g[n+1] to AeJb2qz before its operation. For example, tag g[117]
            // sends g[118] and then awaits AeQ8kJ. A tag matching none of the twelve only creates
            // and disposes the AekJ4y8x.
            if (tagName.Equals(raldaDex.g[117]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[118]);

                await AeQ8kJ(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[119]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[120]);

                await Ae0q9qB(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[121]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[122]);

                await Aeqq1y(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[123]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[124]);

                await AeqqV(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[125]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[126]);

                await AeYK(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[127]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[128]);

                await AeYX(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[129]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[130]);

                await Aew3g(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[131]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[132]);

                await Ae6vV(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[133]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[134]);

                await AevB(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[135]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[136]);

                await Aex0w(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[137]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[138]);

                await AeV2k(databaseInterface.AevgXZ);
            }
            else if (tagName.Equals(raldaDex.g[139]))
            {
                Ae3v9zjZ.AeJb2qz(raldaDex.g[140]);

                await Ae6kV(databaseInterface.AevgXZ);
            }
        }
        catch
        {

        }

        // Reached after the dispatch, including after a swallowed exception.
        if(raldaDex.AeXkbj== false)
        {
            await raldaDex.Aex3gKZ;
        }
    }

    /// <summary>
    /// Returns the indices the selected rows occupy after the move. Example: rows A B C D with
    /// selection {1,2} become B C A D, and the method returns [0,1].
    /// </summary>
    public async Task<List<int>> Aeq8Qf(CancellationTokenSource cts, List<int> selectedIndices)
    {
        List<int> remainingItems = new List<int>();

        // These three early exits return an empty list, not the selection.
        if(cts.IsCancellationRequested)
        {
            return remainingItems;
        }

        if(raldaDex.AeXkbj == false)
        {
            await raldaDex.Aex3gKZ;
        }

        if (selectedIndices.Count < 1)
        {
            return remainingItems;
        }

        if (Ae6jy2gK.Count < 2)
        {
            return remainingItems;
        }

        bool hasChanges = false;

        List<string> heldItem = new List<string>();

        List<List<string>> placeholder = new List<List<string>>();

        // A selected row moves into slot i when row i above it is unselected. Row i is held and
        // written back just below the selected block.
        for (int i = 0; i < Ae6jy2gK.Count; i++)
        {
            if(heldItem.Count == 0)
            {
                if(i == Ae6jy2gK.Count - 1)
                {
                    var cloned = raldaDex.Clone(Ae6jy2gK[i]);

                    placeholder.Add(cloned);
                }
                else if(selectedIndices.Contains(i+1) == true && selectedIndices.Contains(i) == false)
                {
                    heldItem = raldaDex.Clone(Ae6jy2gK[i]);

                    var cloned = raldaDex.Clone(Ae6jy2gK[i + 1]);

                    placeholder.Add(cloned);

                    remainingItems.Add(i);

                    hasChanges = true;
                }
                else
                {
                    var cloned = raldaDex.Clone(Ae6jy2gK[i]);

                    placeholder.Add(cloned);
                }
            }
            else
            {
                if (i == Ae6jy2gK.Count - 1)
                {
                    var cloned = raldaDex.Clone(heldItem);

                    placeholder.Add(cloned);

                    heldItem.Clear();

                    hasChanges = true;
                }
                else if(selectedIndices.Contains(i+1) == true)
                {
                    var cloned = raldaDex.Clone(Ae6jy2gK[i + 1]);

                    placeholder.Add(cloned);

                    remainingItems.Add(i);

                    hasChanges = true;
                }
                else
                {
                    // The block has ended, so the held row drops into this slot. At the last index
                    // it is written out whatever the selection holds.
                    var cloned = raldaDex.Clone(heldItem);

                    placeholder.Add(cloned);

                    heldItem.Clear();

                    hasChanges = true;
                }
            }
        }

        // Ae6jy2gK itself is not rewritten here. The reordered rows go to AejV9w9q.Ae6qQG8j, then
        // AeqJb9x refreshes from AejZxY after the wait.
        if (hasChanges == true)
        {
            string response = await AejV9w9q.Ae6qQG8j(AejZxY, placeholder, cts);

            await AejV9w9q.AeW6b8g(cts);

            if (raldaDex.AeXkbj == false)
            {
                await raldaDex.Aex3gKZ;
            }

            AeqJb9x(AejZxY);
        }
        else
        {
            // Nothing moved, for example when the selection starts at row 0. The selection is
            // returned unchanged.
            remainingItems = new List<int>(selectedIndices);
        }

        return remainingItems;
    }

    /// <summary>
    /// Returns a reply whose fields are separated by char 6. On an exception it returns the empty
    /// string.
    /// </summary>
    public async Task<string> Aeql1I(CancellationTokenSource cts, string packetText)
    {
        string returnMessage = string.Empty;

        try
        {
            // Field 0 is ignored. A packet with fewer than three fields throws
            // IndexOutOfRangeException, which is logged below.
            string[] packet = packetText.Split('\t');

            string activationCode = packet[1];
            string activationKey = packet[2];

            string input = activationCode + raldaDex.AeDgMb;
            string expected_output = activationKey;

            var sha1 = new raldaDex_.Sha1();

            // The key is accepted only if it matches Ae_4H of the SHA-1 of the code followed by
            // raldaDex.AeDgMb, as compared by AeYJZ.
            string hashToCompare = raldaDex.Ae_4H(sha1.Hash(input));

            if (raldaDex.AeYJZ(hashToCompare, expected_output) == false)
            {
                returnMessage = string.Format("server{0}activation key not recognized{1}unable to authenticate",
                    (char)6, (char)6);

                return returnMessage;
            }

            AekjWJ api = null;

            bool readEncryption = false;

            api = await Ae9YcN(activationCode, readEncryption, logToFile: false);

            // The first row whose column 0 matches the code is removed, so activating the same
            // code again replaces its row.
            for(int i=0; i<Ae6jy2gK.Count; i++)
            {
                if(raldaDex.AeYJZ(Ae6jy2gK[i][0], activationCode) == true)
                {
                    Ae6jy2gK.RemoveAt(i);

                    break;
                }
            }

            // The new row holds the code, the key and the connection string from Ae9YcN, and is
            // appended at the end.
            Ae6jy2gK.Add(new List<string> { activationCode, expected_output, api.ConnectionString});

            returnMessage = "server" + (char)6 + "success" + (char)6 + "connected successfully";

            return returnMessage;
        }
        catch(Exception ex)
        {
            AePdHQ.Ae0sL(ex.AeYBI1());
        }

        return returnMessage;
    }
}
