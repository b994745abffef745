/*
 * Routes one command string to the add-in's actions: mode switches, query and macro edits on the
 * active cell, batch runs picked from a list, and ordinary commands run in the current mode. The
 * mode is kept in AeJJQ8x, and each switch is followed by AeByw (true only for Macro) and a
 * refresh through aeCore.Ae3v9zjZ.AebYz. Most work goes through AejV9w9q. The active address is
 * read once, before the address-based branches. Any non-empty result is shown, stored in AejzjY
 * and passed to aeCore.Ae5qYyg with the lowercased command, but only for branches that do not
 * return early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;

using System.Net.Http.Json;
using ExcelDna.Integration;
using System.Net.Mail;
using ExcelDna.Integration.CustomUI;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Threading;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Reflection.Emit;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text.Encodings.Web;
using ExcelDna.Integration.Taskpanes;
using Microsoft.IdentityModel.JsonWebTokens;
namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns a status or error text, or null when there is nothing to report. AekZjJ must not
        /// be null, because the fall-through tests call StartsWith and ToLower on it. A null cts is
        /// replaced with a fresh source that is never cancelled, so cancellation checks below only
        /// trigger for a source the caller passed in.
        /// </summary>
        public async Task<string> AecXbW(string AekZjJ, CancellationTokenSource? cts = null)
        {
            cts ??= new CancellationTokenSource();
            // A source that is already cancelled stops the call before any work, without reaching
            // the final reporting block.
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string result = null;
            // The three literal mode names only switch the mode and refresh, then return early.
            // They never reach the final reporting block, so nothing is passed to Ae5qYyg for
            // them.
            if (AekZjJ == "Interactive")
            {
                this.AeJJQ8x = AeX2yq5w.Interactive;
                this.AeByw(false);
                aeCore.Ae3v9zjZ.AebYz();
                return null;
            }
            if (AekZjJ == "Quick Query")
            {
                this.AeJJQ8x = AeX2yq5w.Query;
                this.AeByw(false);
                aeCore.Ae3v9zjZ.AebYz();
                return null;
            }
            if (AekZjJ == "AE Macro")
            {
                this.AeJJQ8x = AeX2yq5w.Macro;
                this.AeByw(true);
                aeCore.Ae3v9zjZ.AebYz();
                return null;
            }
            // Activates the first name in AexZX8y that does not start with "ᴁ", adding the g[293]
            // suffix to it. AexZX8y is read after Aewg0b and AeQGVy have run. If every name starts
            // with "ᴁ", or the list is empty, AeQ3vy runs instead.
            if (AekZjJ == aeCore.g[292])
            {
                await this.AejV9w9q.Aewg0b(cts);
                await this.AejV9w9q.AeQGVy(cts);
                bool activated = false;
                foreach (string sheetName in this.AejV9w9q.AexZX8y)
                {
                    if (sheetName.StartsWith("ᴁ"))
                    {
                        continue;
                    }
                    await this.AejV9w9q.Ae5bz0k($"{sheetName}{aeCore.g[293]}", cts);
                    activated = true;
                    break;
                }
                if (!activated)
                {
                    await this.AeQ3vy(cts);
                }
                return null;
            }
            // Captured once here, so every later branch uses this address even if an await below
            // changes AejV9w9q.AeJ0kz7b.
            string activeAddress = this.AejV9w9q.AeJ0kz7b;
            if (AekZjJ == aeCore.g[294])
            {
                this.AeJJQ8x = AeX2yq5w.Query;
                this.AeByw(false);
                aeCore.Ae3v9zjZ.AebYz();
                // With no active address, an empty AeVzKj is passed to AeJg5g8v in place of a
                // loaded query.
                if (string.IsNullOrEmpty(activeAddress))
                {
                    this.AeJg5g8v(new AeVzKj());
                    return null;
                }
                // Loads the query at the address, then calls AeyYq. It waits on aeCore.Aex3gKZ
                // only while aeCore.AeXkbj is false, before calling Ae6jzqV and clearing the
                // AejX9g4v flag.
                this.AeJg5g8v(this.AejV9w9q.AeQgY0b(activeAddress));
                await this.AejV9w9q.AeyYq(activeAddress, cts);
                if (!aeCore.AeXkbj)
                {
                    await aeCore.Aex3gKZ;
                }
                await this.AejV9w9q.Ae6jzqV(true, cts);
                this.Ae3v9zjZ.AejX9g4v = false;
                this.Ae3v9zjZ.Aeb8yQ();
                return null;
            }
            // Same as the previous branch but without AeyYq, the wait or the flag update.
            if (AekZjJ == aeCore.g[295])
            {
                this.AeJJQ8x = AeX2yq5w.Query;
                this.AeByw(false);
                aeCore.Ae3v9zjZ.AebYz();
                if (string.IsNullOrEmpty(activeAddress))
                {
                    this.AeJg5g8v(new AeVzKj());
                    return null;
                }
                this.AeJg5g8v(this.AejV9w9q.AeQgY0b(activeAddress));
                await this.AejV9w9q.Ae6jzqV(true, cts);
                return null;
            }
            // Writes the query held in Ae5qx0kq to the active cell. It does nothing when that
            // query has no Function lines, and only reports g[297] when no cell is active.
            if (AekZjJ == aeCore.g[296])
            {
                this.AeJJQ8x = AeX2yq5w.Query;
                this.AeByw(false);
                aeCore.Ae3v9zjZ.AebYz();
                if (this.Ae5qx0kq.Function.Count == 0)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(activeAddress))
                {
                    aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[297]);
                    return null;
                }
                // Each settings line that contains a worksheet or top-left-cell key is replaced
                // whole, so text before the key is dropped. For "Sheet1!B3" the lines become "set
                // worksheet=Sheet1" and "set topleftcell=B3". The address is expected to contain
                // '!'. Without one, IndexOf gives -1 and Substring(0, -1) throws.
                List<string> settings = this.Ae5qx0kq.Ae9j8v8y5j;
                if (settings.Count > 0)
                {
                    List<string> updatedSettings = new List<string>();
                    foreach (string text in settings)
                    {
                        if (text.Contains("set worksheet="))
                        {
                            updatedSettings.Add("set worksheet=" + activeAddress.Substring(0, activeAddress.IndexOf(char.ToString('!'))));
                        }
                        else if (text.Contains("set topleftcell="))
                        {
                            updatedSettings.Add("set topleftcell=" + activeAddress.Substring(activeAddress.IndexOf(char.ToString('!')) + 1));
                        }
                        else
                        {
                            updatedSettings.Add(text);
                        }
                    }
                    this.Ae5qx0kq.Ae9j8v8y5j = updatedSettings;
                }
                aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[298]);
                await this.AejV9w9q.Ae3gW2y(activeAddress, this.Ae5qx0kq, cts);
                if (!aeCore.AeXkbj)
                {
                    await aeCore.Aex3gKZ;
                }
                await this.AejV9w9q.Ae6jzqV(true, cts);
                // Unlike the load branch, this one leaves AejX9g4v set to true.
                this.Ae3v9zjZ.AejX9g4v = true;
                this.Ae3v9zjZ.Aeb8yQ();
                return null;
            }
            // Turns the query at the active cell into a macro and then switches to Macro mode. The
            // check above reads AeJ0kz7b fresh, but everything after it uses the captured
            // activeAddress.
            if (AekZjJ == aeCore.g[299])
            {
                if (string.IsNullOrEmpty(this.AejV9w9q.AeJ0kz7b))
                {
                    return null;
                }
                AeVzKj query = this.AejV9w9q.AeQgY0b(this.AejV9w9q.AeJ0kz7b);
                // Non-empty sections are collected in a fixed order: Function, AeVW1vB, Aevz0vz,
                // Filter, Sort, Top, Ae4jY7w1x, Ae9j8v8y5j. Null or empty sections are left out
                // instead of being passed as blanks.
                List<List<string>> sections = new List<List<string>>();
                if (query.Function != null && query.Function.Count > 0)
                {
                    sections.Add(query.Function);
                }
                if (query.AeVW1vB != null && query.AeVW1vB.Count > 0)
                {
                    sections.Add(query.AeVW1vB);
                }
                if (query.Aevz0vz != null && query.Aevz0vz.Count > 0)
                {
                    sections.Add(query.Aevz0vz);
                }
                if (query.Filter != null && query.Filter.Count > 0)
                {
                    sections.Add(query.Filter);
                }
                if (query.Sort != null && query.Sort.Count > 0)
                {
                    sections.Add(query.Sort);
                }
                if (query.Top != null && query.Top.Count > 0)
                {
                    sections.Add(query.Top);
                }
                if (query.Ae4jY7w1x != null && query.Ae4jY7w1x.Count > 0)
                {
                    sections.Add(query.Ae4jY7w1x);
                }
                if (query.Ae9j8v8y5j != null && query.Ae9j8v8y5j.Count > 0)
                {
                    sections.Add(query.Ae9j8v8y5j);
                }
                // A macro with this address name already exists, so only the g[300] message is
                // shown and nothing is overwritten.
                if (this.AejV9w9q.AeqQ9jk().Contains(activeAddress))
                {
                    aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[300] + activeAddress);
                    return null;
                }
                await this.AejV9w9q.Ae6qQG8j(activeAddress, sections, cts);
                await this.AejV9w9q.AeW6b8g(cts);
                this.AeqJb9x(activeAddress);
                await this.AejV9w9q.AeyYq(activeAddress, cts);
                await this.AejV9w9q.Ae6jzqV(true, cts);
                this.Ae3v9zjZ.AejX9g4v = false;
                this.Ae3v9zjZ.Aeb8yQ();
                this.AeJJQ8x = AeX2yq5w.Macro;
                this.AeByw(true);
                aeCore.Ae3v9zjZ.AebYz();
                return null;
            }
            // Every "ᴁ" in the command is removed before it is passed to AeJYxX. For example,
            // "ᴁFoo" becomes "Foo" and "Book.ᴁBar" becomes "Book.Bar".
            if (AekZjJ.StartsWith("ᴁ") || AekZjJ.Contains(".ᴁ"))
            {
                string target = AekZjJ.Replace("ᴁ", string.Empty);
                await this.AeJYxX(target, null, cts);
                await this.AeQ3vy(cts);
                return null;
            }
            // An empty command skips every branch below but still reaches the reporting block,
            // which passes an empty name to Ae5qYyg.
            if (!string.IsNullOrEmpty(AekZjJ))
            {
                if (AekZjJ == aeCore.g[301])
                {
                    // The list returned by AeqBg0z is discarded here. Only the dialog call
                    // matters.
                    await this.AeqBg0z(aeCore.g[302], new List<string>(), 700f, 800f, cts);
                }
                else if (AekZjJ == aeCore.g[303] || AekZjJ == aeCore.g[304])
                {
                    // AeXx2kz runs before the try and Aejbjj runs in finally, so they stay paired
                    // even when an exception or cancellation occurs. The same pairing is used by
                    // the batch branches below.
                    aeCore.AeXx2kz();
                    try
                    {
                        if (this.AejV9w9q.AeQV2wb())
                        {
                            result = await this.Ae1bbZ(false, cts);
                        }
                        // AeYBj is a fallback. It runs only when Ae1bbZ was skipped or returned
                        // nothing, AeqYYJ is true and the token is not cancelled.
                        if (string.IsNullOrEmpty(result) && this.AejV9w9q.AeqYYJ() && !cts.IsCancellationRequested)
                        {
                            result = await this.AeYBj(false, cts);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged under the g[303] label for both commands and its
                        // message becomes the result, so the error is reported in the final block
                        // instead of being rethrown.
                        aeCore.Ae5q8v2yx(aeCore.g[303], ex);
                        result = ex?.Message;
                    }
                    finally
                    {
                        await this.AeQ3vy(cts);
                        aeCore.Aejbjj();
                    }
                }
                else if (AekZjJ == aeCore.g[305])
                {
                    // Runs the macros picked from a list, in Macro mode. There is no catch, so an
                    // exception leaves after finally has run AeQ3vy and Aejbjj.
                    aeCore.AeXx2kz();
                    this.AeJJQ8x = AeX2yq5w.Macro;
                    this.AeByw(true);
                    aeCore.Ae3v9zjZ.AebYz();
                    await Task.Delay(50);
                    try
                    {
                        await this.AejV9w9q.AeW6b8g(cts);
                        await this.AeqVGZ(cts);
                        List<string> macroNames = this.AejV9w9q.AeqQ9jk();
                        List<string> selected = new List<string>();
                        if (macroNames.Count > 0)
                        {
                            selected = await this.AeqBg0z(aeCore.g[306], macroNames, 400f, 600f, cts);
                        }
                        // A single picked entry that starts with '!' is returned as the result
                        // text instead of being run as a macro name.
                        if (selected.Count == 1 && selected[0].StartsWith('!'))
                        {
                            result = selected[0];
                        }
                        else
                        {
                            // Macros run in the order they were picked, and Clear runs before each
                            // one. The first non-empty result stops the loop.
                            foreach (string macroName in selected)
                            {
                                if (string.IsNullOrEmpty(macroName))
                                {
                                    continue;
                                }
                                this.Clear();
                                aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[308] + macroName);
                                // Cancellation is checked before each run, and the g[309] text
                                // plus the macro name is reported as the result.
                                if (cts.IsCancellationRequested)
                                {
                                    result = aeCore.g[309] + macroName;
                                    break;
                                }
                                result = await this.AeQgVg(macroName, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = aeCore.g[309] + macroName;
                                }
                                // A result starting with g[104] counts as success. It is cleared,
                                // so the loop carries on to the next macro.
                                if (!string.IsNullOrEmpty(result) && result.StartsWith(aeCore.g[104]))
                                {
                                    result = null;
                                }
                                if (!string.IsNullOrEmpty(result))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        await this.AeQ3vy(cts);
                        aeCore.Aejbjj();
                    }
                }
                else if (AekZjJ == aeCore.g[310])
                {
                    // Runs the queries picked from a list, in Query mode. Unlike the macro loop, a
                    // non-empty result does not stop it. Every selected query runs, and result
                    // keeps the last one's text unless cancellation breaks the loop.
                    aeCore.AeXx2kz();
                    this.AeJJQ8x = AeX2yq5w.Query;
                    this.AeByw(false);
                    aeCore.Ae3v9zjZ.AebYz();
                    await Task.Delay(50);
                    try
                    {
                        await this.AejV9w9q.AeYYJ(cts);
                        List<string> queryNames = this.AejV9w9q.Aeqg2yK();
                        List<string> selected = new List<string>();
                        if (queryNames.Count > 0)
                        {
                            selected = await this.AeqBg0z(aeCore.g[306], queryNames, 400f, 600f, cts);
                        }
                        if (selected.Count == 1 && selected[0].StartsWith('!'))
                        {
                            result = selected[0];
                        }
                        else
                        {
                            foreach (string item in selected)
                            {
                                this.Clear();
                                AeVzKj query = this.AejV9w9q.AeQgY0b(item);
                                // Entries whose loaded query has no Function lines are skipped
                                // without a status message.
                                if (query.Function.Count <= 0)
                                {
                                    continue;
                                }
                                aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[312] + item);
                                if (cts.IsCancellationRequested)
                                {
                                    result = aeCore.g[309] + item;
                                    break;
                                }
                                result = await this.AeqG9yv(query, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = aeCore.g[309] + item;
                                }
                            }
                        }
                    }
                    finally
                    {
                        await this.AeQ3vy(cts);
                        aeCore.Aejbjj();
                    }
                }
                else if (AekZjJ == aeCore.g[313])
                {
                    // Runs the single query at the captured active address. When that query has no
                    // Function lines, result stays null.
                    aeCore.AeXx2kz();
                    this.AeJJQ8x = AeX2yq5w.Query;
                    this.AeByw(false);
                    aeCore.Ae3v9zjZ.AebYz();
                    await Task.Delay(50);
                    try
                    {
                        this.Clear();
                        await this.AejV9w9q.AeYYJ(cts);
                        AeVzKj query = this.AejV9w9q.AeQgY0b(activeAddress);
                        if (query.Function.Count > 0)
                        {
                            aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[312] + activeAddress);
                            result = await this.AeqG9yv(query, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                // Cancellation with no result from AeqG9yv is reported with the
                                // fixed g[48] text instead of a name-specific one.
                                result = aeCore.g[48];
                            }
                        }
                    }
                    finally
                    {
                        await this.AeQ3vy(cts);
                        aeCore.Aejbjj();
                    }
                }
                else if (AekZjJ == aeCore.g[314])
                {
                    // Rewrites the last Function line of the query at the active cell through
                    // Ae7vyX. AeK4jj0z holds g[315] while this runs and is cleared at the end.
                    this.AeJJQ8x = AeX2yq5w.Query;
                    string ColumnName = activeAddress;
                    this.AeByw(false);
                    aeCore.Ae3v9zjZ.AebYz();
                    this.Clear();
                    this.AeK4jj0z = aeCore.g[315];
                    await this.AejV9w9q.AeYYJ(cts);
                    AeVzKj query = this.AejV9w9q.AeQgY0b(ColumnName);
                    if (query.Function != null && query.Function.Count > 0)
                    {
                        string lastFunction = query.Function[query.Function.Count - 1];
                        // Lines of five characters or fewer, and null lines, are left alone.
                        // result then stays null.
                        if (lastFunction != null && lastFunction.Length > 5)
                        {
                            lastFunction = lastFunction.Replace(aeCore.g[148], aeCore.g[316]);
                            AeVzKj updated = await this.Ae7vyX(lastFunction, query, ColumnName, cts);
                            result = updated.Ae7v9yvY;
                            // After cancellation, result still holds updated.Ae7v9yvY, but nothing
                            // is saved or refreshed.
                            if (!cts.IsCancellationRequested)
                            {
                                List<string> functions = updated.Function;
                                // The updated query is written back only when it has Function
                                // lines. The refresh steps run in both cases.
                                if (functions != null && functions.Count > 0)
                                {
                                    aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[298]);
                                    await this.AejV9w9q.Ae3gW2y(ColumnName, updated, cts);
                                }
                                await this.AeQ3vy(cts);
                                await this.AejV9w9q.Ae6jzqV(true, cts);
                            }
                        }
                    }
                    this.AeK4jj0z = null;
                }
                else
                {
                    // In Query mode, a command found in Ae7qKJz or Aeqk0j0q moves the session to
                    // Interactive first, so it is handled by the Interactive path below.
                    if (this.AeJJQ8x == AeX2yq5w.Query && (this.Ae7qKJz.Contains(AekZjJ) || this.Aeqk0j0q.Contains(AekZjJ)))
                    {
                        this.AeJJQ8x = AeX2yq5w.Interactive;
                        this.AeByw(false);
                        aeCore.Ae3v9zjZ.AebYz();
                    }
                    await this.AejV9w9q.AeQGVy(cts);
                    if (this.AeJJQ8x == AeX2yq5w.Interactive)
                    {
                        this.AeK4jj0z = aeCore.g[317];
                        result = await this.Ae0bVw(AekZjJ, cts);
                        await this.AeQ3vy(cts);
                        this.AeK4jj0z = null;
                    }
                    else if (this.AeJJQ8x == AeX2yq5w.Query)
                    {
                        // In Query mode only commands containing '.' are run, through Ae1qkxQ
                        // against the active address. Any other command yields the g[320] text,
                        // but the refresh steps after it still run.
                        this.AeK4jj0z = aeCore.g[319];
                        aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[312] + AekZjJ);
                        if (AekZjJ.Contains('.'))
                        {
                            await this.AejV9w9q.AeYYJ(cts);
                            result = await this.Ae1qkxQ(AekZjJ, activeAddress, cts);
                            await this.AeQ3vy(cts);
                        }
                        else
                        {
                            result = aeCore.g[320];
                        }
                        this.AeK4jj0z = null;
                        if (!aeCore.AeXkbj)
                        {
                            await aeCore.Aex3gKZ;
                        }
                        await this.AejV9w9q.Ae6jzqV(true, cts);
                        this.Ae3v9zjZ.AejX9g4v = true;
                        this.Ae3v9zjZ.Aeb8yQ();
                    }
                    else if (this.AeJJQ8x == AeX2yq5w.Macro)
                    {
                        this.AeK4jj0z = aeCore.g[321];
                        // The macro sheet named in the literal is created once, only when AexZX8y
                        // does not already contain it.
                        if (!this.AejV9w9q.AexZX8y.Contains("ᴁ PririTia Macros"))
                        {
                            await this.AejV9w9q.Ae5jjxV("ᴁ PririTia Macros", cts);
                        }
                        aeCore.Ae3v9zjZ.AeJb2qz(aeCore.g[308] + AekZjJ);
                        // A macro name is already set, AeYzK is -1 and Ae6jy2gK has entries, so
                        // the user is asked through AeQY7yx. "OK" sets AeYzK to the current entry
                        // count, and any other answer clears the name so a new one is chosen
                        // below.
                        if (!string.IsNullOrEmpty(this.AejZxY) && this.AeYzK == -1 && this.Ae6jy2gK.Count > 0)
                        {
                            if (await aeCore.Ae3v9zjZ.AeQY7yx(aeCore.g[322], cts) == "OK")
                            {
                                this.AeYzK = this.Ae6jy2gK.Count;
                            }
                            else
                            {
                                this.AejZxY = null;
                            }
                        }
                        if (string.IsNullOrEmpty(this.AejZxY))
                        {
                            this.Clear();
                            await this.AejV9w9q.AeW6b8g(cts);
                            string macroName = activeAddress;
                            List<string> macroNames = this.AejV9w9q.AeqQ9jk();
                            if (macroNames.Contains(macroName))
                            {
                                // Picks the lowest suffix not yet taken. If "A" and "A" + g[226] +
                                // "1" + g[323] both exist, the loop stops at 2 and the name
                                // becomes "A" + g[226] + "2" + g[323].
                                int suffix = 1;
                                while (macroNames.Contains(macroName + aeCore.g[226] + suffix.ToString() + aeCore.g[323]))
                                {
                                    suffix++;
                                }
                                macroName = macroName + aeCore.g[226] + suffix.ToString() + aeCore.g[323];
                            }
                            this.AejZxY = macroName;
                        }
                        // Runs with the macro name now in AejZxY, which was kept from before or
                        // just chosen.
                        result = await this.AeQ7kXZ(AekZjJ, cts);
                        this.AeK4jj0z = null;
                        await this.AeQ3vy(cts);
                    }
                }
            }
            // Branches that returned early never get here. For the rest, a non-empty result is
            // shown, added to AejzjY, sent to Ae5qYyg with the lowercased command, and then AejzjY
            // is cleared so the next call starts empty.
            if (!string.IsNullOrEmpty(result))
            {
                aeCore.Ae3v9zjZ.AeJb2qz(result);
                this.AejzjY.Add(result);
            }
            aeCore.Ae5qYyg(AekZjJ.ToLower(), this.AejzjY?.ToArray());
            this.AejzjY.Clear();
            // The same wait-on-Aex3gKZ rule as above is applied before the result is returned.
            if (!aeCore.AeXkbj)
            {
                await aeCore.Aex3gKZ;
            }
            return result;
        }
    }
}
