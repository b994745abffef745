using PririTia;
using Microsoft.Win32;
using Syncfusion.Blazor.Navigations;
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static PririTia.aeCore;
using System.Threading.Tasks;
using aeFinancial;
using ExcelDna.Integration;
using static PririTia.Aek6wZv;
using System.IO.Compression;
using HTTPServer;
using static NativeExecSqlite.aeSQLite;
using System.Management;
using System.Net.Http;
using aeWeb;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the interface command named by tag. The comparison is ordinal and case-sensitive,
        /// so a tag only matches an entry in g exactly. The reset command is checked first and
        /// always runs. Every other command runs only when Ae1xW6wz is false.
        /// </summary>
        public async Task Ae9rFPyDX(object tag)
        {
            string command = null;
            command = tag as string;
            if (command.Equals(g[118]))
            {
                Ae1v5qyK.Ae4jy5qj(g[119]);
                Ae1v5qyK.AeJyXy();
                // Waits a fixed 100 ms after the two calls above, before any state below is
                // touched.
                await Task.Delay(100);
                try
                {
                    // An AeyX3z of -1 is the value restored after a reset, so Aev5qw is only
                    // called when AeyX3z has been set since then.
                    if (AeyX3z > -1)
                    {
                        // Flips the value passed to Aev5qw: empty when AexYq already equals g[48],
                        // otherwise g[48].
                        if (AexYq == g[48])
                        {
                            Aev5qw(string.Empty);
                        }
                        else
                        {
                            Aev5qw(g[48]);
                        }
                    }
                    // Aek3zyz is awaited only while AexVY1g is false. The same rule applies after
                    // the other commands.
                    if (!AexVY1g)
                    {
                        await Aek3zyz;
                    }
                    Ae7qZ();
                }
                catch
                {
                }
                // These lines sit outside the try, so the reset values are set and the reload is
                // awaited even when a step above throws. The empty catch swallows any such
                // failure.
                AeyX3z = -1;
                Ae7k9kZv = false;
                await Ae3q6b8bj(Ae1v5qyK.Ae0kZVJ);
                return;
            }
            // When Ae1xW6wz is true, nothing below runs: no session is opened and Aek3zyz is not
            // awaited.
            if (!Ae1v5qyK.Ae1xW6wz)
            {
                try
                {
                    // The using block disposes the session after the operation finishes or throws,
                    // and before Aek3zyz is awaited. A tag that matches no command still opens and
                    // disposes a session.
                    using (Ae1kKQk session = new Ae1kKQk(Ae1v5qyK.Ae0kZVJ))
                    {
                        // Each branch passes the next entry of g to Ae4jy5qj before its operation,
                        // for example g[121] for g[120]. A new command needs both entries kept as
                        // a pair.
                        if (command.Equals(g[120]))
                        {
                            Ae1v5qyK.Ae4jy5qj(g[121]);
                            await AeqKB(session.AeB5zw7v);
                        }
                        else
                        {
                            if (command.Equals(g[122]))
                            {
                                Ae1v5qyK.Ae4jy5qj(g[123]);
                                await Aeq9q1g(session.AeB5zw7v);
                            }
                            else
                            {
                                if (command.Equals(g[124]))
                                {
                                    Ae1v5qyK.Ae4jy5qj(g[125]);
                                    await Aeq7jZ(session.AeB5zw7v);
                                }
                                else
                                {
                                    if (command.Equals(g[126]))
                                    {
                                        Ae1v5qyK.Ae4jy5qj(g[127]);
                                        await Aeqq2w(session.AeB5zw7v);
                                    }
                                    else
                                    {
                                        if (command.Equals(g[128]))
                                        {
                                            Ae1v5qyK.Ae4jy5qj(g[129]);
                                            await Aeyk(session.AeB5zw7v);
                                        }
                                        else
                                        {
                                            if (command.Equals(g[130]))
                                            {
                                                Ae1v5qyK.Ae4jy5qj(g[131]);
                                                await AeYx(session.AeB5zw7v);
                                            }
                                            else
                                            {
                                                if (command.Equals(g[132]))
                                                {
                                                    Ae1v5qyK.Ae4jy5qj(g[133]);
                                                    await Aegz(session.AeB5zw7v);
                                                }
                                                else
                                                {
                                                    if (command.Equals(g[134]))
                                                    {
                                                        Ae1v5qyK.Ae4jy5qj(g[135]);
                                                        await AeVv(session.AeB5zw7v);
                                                    }
                                                    else
                                                    {
                                                        if (command.Equals(g[136]))
                                                        {
                                                            Ae1v5qyK.Ae4jy5qj(g[137]);
                                                            await AevB(session.AeB5zw7v);
                                                        }
                                                        else
                                                        {
                                                            if (command.Equals(g[138]))
                                                            {
                                                                Ae1v5qyK.Ae4jy5qj(g[139]);
                                                                await Ae1xW(session.AeB5zw7v);
                                                            }
                                                            else
                                                            {
                                                                if (command.Equals(g[140]))
                                                                {
                                                                    Ae1v5qyK.Ae4jy5qj(g[141]);
                                                                    await AeVK(session.AeB5zw7v);
                                                                }
                                                                else
                                                                {
                                                                    if (command.Equals(g[142]))
                                                                    {
                                                                        Ae1v5qyK.Ae4jy5qj(g[143]);
                                                                        await AekV(session.AeB5zw7v);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // This runs after any failure, since the catch above swallows every exception from
                // the session block.
                if (!AexVY1g)
                {
                    await Aek3zyz;
                }
            }
        }
    }
}
