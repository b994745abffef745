/*
 * Runs two refresh passes on Excel's main thread. Ae3kV4bA turns the refresh menu's chosen indices
 * into block indices, marks those blocks in AeQZq0j as selected, awaits Ae6q1v6g1b and then calls
 * Aez. Ae3kR8f runs each macro name from Aej7vwX.Aeqqjg in turn and joins the non-empty statuses
 * into one error text, which it both passes to AeqjWg and returns. Both methods return at once if
 * the token is already cancelled on entry, and otherwise pass it to the calls they await.
 */
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Win32;
using ExcelDna.Integration;
using Syncfusion.Licensing;
using aeHandlers;
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ComponentModel;
using System.Windows;
using aeEqn;
using aePDF.pdfflate;

namespace PririTia
{
    using System.Net.Security;

    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// <summary>
        /// No member has an explicit value, so each is numbered from 0 in declaration order;
        /// AevYV7b, which leads this enum and the next eight, is 0 in each of them.
        /// </summary>
        public enum Ae0g7w3b
        {
            AevYV7b,
            Aek2yw9k,
            AevKYB,
            Ae7v0yKg,
            AevkwY,
            AeKK3zv,
            AeVq6vz,
            AeK9kqv,
            Ae6v3k9gz,
        };
        public enum AeJQ5bg
        {
            AevYV7b,
            Aev1kWB,
            Ae0kQZb,
            AeKKQW,
            Aex5kQ7b,
            Ae4kZgw,
            AeX2kQY,
            AeKkq0g,
            Ae7kKZb,
            Ae1xK6zv,
            Ae0k7zgQ,
            Ae9xkzy,
            Ae6kk1zY,
        }
        public enum AeJb1qK
        {
            AevYV7b,
            AeVGg9z,
            AeVk6y9v,
            Aejw4wW,
            AexQQ0j,
            Ae3v4yv6z,
            Ae3xqQK,
            AeX6k6zB,
            Ae1k6yYg,
            AekkQb,
            AebzzZ,
            Ae0kyY0v,
            Aev7k5yX,
            Aej3w7w3y,
            AexKz9j,
            AeVQKG,
            Ae3vg7gB,
            Ae5vGg7y,
            Ae6kyWx,
            Ae1kY8wj,
            Ae8k7kzx,
            AeVq8kb,
        }
        public enum AeK2q7wW
        {
            AevYV7b,
            Aev9g5gq,
            Ae5v1y7bV,
            AekyYb,
            AeVk7y6y,
            AeK0y9gJ,
            Ae5vy0b4y
        }
        public enum AejKk5g
        {
            AevYV7b,
            AeK6z7g2y,
            AeXKQV,
            AeK7z9gB,
            Ae2xKQX,
            AeJWg9v,
            AeX9kqJ,
            AeKzw8y,
            AeXKZ5x,
            Ae4k9zwb
        }
        public enum AeJ9gz1q
        {
            AevYV7b,
            Ae6vqkx,
            AexYkV,
            AeVqkq,
            Ae8v7kY3j,
            AejjYb,
            Ae0jkBZ,
            Ae7jbBy,
            Ae0kYYy
        }
        /// <summary>
        /// Several names repeat from AeJb1qK at other positions, so they map to other numbers:
        /// AebzzZ is 10 there and 13 here, and Ae0kyY0v is 11 there and 9 here.
        /// </summary>
        public enum Aekw0bW
        {
            AevYV7b,
            AevgWG,
            Ae9kkQY,
            AeXK4qK,
            AekKq2q,
            AeV5qkj,
            AekzWW,
            Ae4v8q3k8k,
            AeKzg6z,
            Ae0kyY0v,
            Aev7k5yX,
            Ae6kyWx,
            Ae1kY8wj,
            AebzzZ,
        }
        public enum Ae7jKYk
        {
            AevYV7b,
            Ae6vqkx,
            AexYkV,
            Ae5xQQ6x,
            AeQj5x8v,
            AeKzg3j,
            Aeqy2xW,
        }
        public enum Ae1jK6y2v
        {
            AevYV7b,
            Ae6vqkx,
            AexK3zq,
            Ae0kz5wg,
            AekKz0j,
            Ae2kKzK,
            Ae2xKzK,
            AejjYY,
            Ae2jBB3v,
            Ae8jWW8b,
            AeJ6w0w2g,
            Ae8jBbB,
            AeQyXY,
            AexYkV,
            AeJ3k9bj,
            Aejw4g8k,
            AexQQB,
            Ae8x9qQY,
            Ae5jkBX,
            AeQ0vkJ,
            AeQGX9q,
            Ae9jq1z8y,
            AeJQZW,
            Ae5j8w9g7q,
            AejQzG,
            AeqG8xZ,
            Ae6q3j2x4y,
            Ae3qgxJ,
            Aeq3q4zj,
        }
        public enum AexY7kK
        {
            None,
            Interactive,
            Query,
            Macro,
        }

        #region RefNow

        /// <summary>
        /// The token is checked only on entry, before any state changes; after that it is only
        /// passed on to Ae1kj and Ae6q1v6g1b.
        /// </summary>
        async Task Ae3kV4bA(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            // If AeGZ is null or empty, the g[143] entry goes to Ae7kg0w and the method stops
            // before any thread switch or selection change.
            if (string.IsNullOrEmpty(AeGZ)) { Ae7kg0w(raldaDex.g[143]); return; }

            // Synchronize with Excel's COM thread before starting (prevents race condition)
            if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }

            // The reset comes after the thread switch, so these writes happen on the main thread
            // before the new pass starts.
            Ae5k1jG9v = false;
            Ae7kg0w(String.Empty);

            List<int> menuIndices = Ae1q5q();

            var BlockIndices = await Ae1kj(menuIndices, cts);  //blocks selected in refresh menu

            Ae3y1zK = -1;
            // Any exception inside the loop is swallowed and ends the loop, so indices after a
            // failing one stay unselected.
            try
            {
                foreach (var blockIndex in BlockIndices)
                {
                    // Indices at or past Count are skipped; for example, with 5 items, index 5 is
                    // ignored. Nothing here clears IsSelected on blocks that were selected
                    // earlier.
                    if (blockIndex < AeQZq0j.Count) { AeQZq0j[blockIndex].IsSelected = true; }
                }
            }
            catch { }

            await Ae6q1v6g1b(cts);

            // Synchronize after refresh completes (important: must be on COM thread for final GUI updates)
            if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }

            Aez();
        }
        //Refresh macros
        async Task<string> Ae3kR8f(CancellationTokenSource cts, bool continueOnError)
        {
            // Null is returned here and also when every macro succeeds, so the result alone does
            // not show which case happened.
            if (cts.IsCancellationRequested) { return null; }

            // Synchronize with Excel's COM thread before starting
            if (!raldaDex.IsOnMainThread) { await raldaDex.MainThreadContext; }

            List<string> fns = Aej7vwX.Aeqqjg();
            string Macrotxt = null;
            foreach (var name in fns)
            {
                // Empty names and names that begin with the g[176] entry are skipped, and no delay
                // follows them.
                if (string.IsNullOrEmpty(name) || name.StartsWith(raldaDex.g[176])) { continue; }
                Clear();
                Aeqjb9v(name);

                // Ae3yBK yields the status for the macro set up by Clear and Aeqjb9v; an empty
                // status counts as no error.
                string Status = await Ae3yBK(cts);

                //if timed out or cancelled
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(Status))
                {
                    Status = raldaDex.g[47];
                }
                // A status that begins with the g[103] entry counts as no error and is dropped.
                if (!string.IsNullOrEmpty(Status) && Status.StartsWith(raldaDex.g[103]))
                {
                    Status = null;
                }

                // The loop does not check the token itself, so with continueOnError set it keeps
                // going after cancellation.
                if (!string.IsNullOrEmpty(Status))
                {
                    if (!string.IsNullOrEmpty(Macrotxt)) { Macrotxt += Environment.NewLine; }
                    // Each failure adds one line: "!" + name + g[463] + status. Two failures give
                    // two lines joined by Environment.NewLine, with no trailing newline.
                    Macrotxt += "!" + name + raldaDex.g[463] + Status;
                    if (!continueOnError) { break; }  //stop at first macro with error
                }

                // The 50 ms pause follows every macro that ran, including the last one, unless the
                // loop broke.
                await Task.Delay(50);
            }
            // AeqjWg gets the g[105] entry when no error text was built, and the error text
            // otherwise.
            AeqjWg(Macrotxt ?? raldaDex.g[105]);

            return Macrotxt;
        }

        #endregion
    }
}
