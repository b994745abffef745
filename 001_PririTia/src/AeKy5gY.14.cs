/*
 * Runs Excel macros, lines of a script, named commands and recalculations that drop or swap rows
 * of AeJW1ww, for a class that implements INotifyPropertyChanged. Most methods await
 * aeCore.Aekz3bz whenever aeCore.AeXVb0y is false before using shared state. Failures come back as
 * message strings, while null means success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace PririTia {
    public partial class AeKy5gY: INotifyPropertyChanged {
        /// <summary>
        /// Runs the named macro through the Excel DNA application object and passes the string it
        /// returns to aeCore.AeJ6yy3w. The resulting table is stored under "ᴁ Current Table" in
        /// AeKXw1b. Any exception becomes "!Exception " plus its message, and a message starting
        /// with aeCore.g[107] is dropped.
        /// </summary>
        public async Task<string> RunMacro(string run) {
            string msg=null;
            try {
                await Task.Delay(45);
                if(!aeCore.AeXVb0y)
                    await aeCore.Aekz3bz;
                Application xlApp=((Application)ExcelDnaUtil.Application);
                string k=xlApp.Run(run);
                aeTable x=aeCore.AeJ6yy3w(k);
                AeKXw1b["ᴁ Current Table"]=x;
                await Task.Delay(45);
            }
            catch (Exception ex) { msg="!Exception "+ex.Message; }
            if (msg != null && msg.StartsWith(aeCore.g[107]))
                msg = null;
            return msg;
        }
        /// <summary>
        /// Takes the lines from Ae0j7bb4y.AeQqBK and skips empty ones and those starting with
        /// aeCore.g[180]. Each remaining line is loaded with Clear and AeqxZ5g, then run by AeyW6g.
        /// Failures are joined one per line as "!", the line, aeCore.g[473] and the message. The
        /// combined text, or aeCore.g[109] when there is none, goes to AeQXX3j.
        /// </summary>
        public async Task<string> RunScript(CancellationTokenSource cts, bool continueOnError=false) {
            if(cts.IsCancellationRequested)
                return null;
            if(!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
            List<string> outs=Ae0j7bb4y.AeQqBK();
            string ms=null;
            foreach(string s in outs) {
                if(!string.IsNullOrEmpty(s) && !s.StartsWith(aeCore.g[180])) {
                    Clear();
                    AeqxZ5g(s);
                    string m=await AeyW6g(cts);
                    // Once cancelled, a line that ran without a message still gets aeCore.g[48].
                    // Unless continueOnError is set, this stops the loop at that line.
                    if(cts.IsCancellationRequested && string.IsNullOrEmpty(m))
                        m=aeCore.g[48];
                    if(!string.IsNullOrEmpty(m) && m.StartsWith(aeCore.g[107]))
                        m=null;
                    if(!string.IsNullOrEmpty(m)) {
                        if(!string.IsNullOrEmpty(ms))
                            ms+=Environment.NewLine;
                        ms+="!" +s +aeCore.g[473]+m;
                        if (!continueOnError)
                            break;
                    }
                }
                // The 50 ms pause also follows skipped lines.
                await Task.Delay(50);
            }
            AeQXX3j(ms ?? aeCore.g[109]);
            return ms;
        }
        /// <summary>
        /// Returns args unchanged if already cancelled, and an empty list for an empty command. The
        /// text before the first '.' picks the handler. Commands in Ae1qK7yZ go to Ae1k9xG without
        /// waiting on aeCore.Aekz3bz. Any exception gives an empty list.
        /// </summary>
        public async Task<List<string>> RunCommand(string command, List<string> args, CancellationTokenSource cts) {
            if(cts.IsCancellationRequested)
                return args;
            if(string.IsNullOrEmpty(command))
                return new List<string>();
            try {
                string s=command.Split('.', StringSplitOptions.None)[0];
                if(command == aeCore.g[353]) {
                    List<string> lss=new List<string>();
                    string se=Ae0j7bb4y.AeJkW2z;
                    if(se == null)
                        return new List<string>() {aeCore.g[354]};
                    // An address with no '!' makes the second Substring get a length of -1. That
                    // throws, so the caller gets an empty list.
                    string sef=se.Substring(se.IndexOf(char.ToString('!'))+1);
                    string ws=se.Substring(0, se.IndexOf(char.ToString('!')));
                    string cell=aeCore.g[323], rw=aeCore.g[323];
                    // Scanning stops at the first ':', so only the first corner of a range is
                    // read. '$' signs are dropped, and letters join cell only while rw has no
                    // characters.
                    foreach(char c in sef) {
                        if (c==':') break;
                        if (c!='$' && char.IsLetter(c) && rw.Length==0)
                            cell+=c;
                        else if(char.IsDigit(c) && cell.Length>0 && cell.Length<4)
                            rw+=c;
                    }
                    string addrs=cell+rw;
                    lss.Add("FUNCTION "+aeCore.g[355]+ws);
                    lss.Add("set worksheet="+ws);
                    lss.Add("set topleftcell="+addrs);
                    lss.Add(aeCore.g[340]);
                    lss.Add(aeCore.g[341]);
                    return lss;
                } else if(Ae1qK7yZ.Contains(s))
                    return await Ae1k9xG(command, args, cts);
                if(!aeCore.AeXVb0y)
                    await aeCore.Aekz3bz;
                return await Aex5bV(command, args, cts);
            }
            catch { }
            return new List<string> ();
        }
        /// <summary>
        /// Clones every row whose index is not in excluded, writes them with Aej7z6gw, then
        /// recalculates and reloads Aej7z6gw. Indices in excluded that are out of range match
        /// nothing.
        /// </summary>
        public async Task<string> RecalcExcluding(List<int> excluded, CancellationTokenSource cts) {
            if(cts.IsCancellationRequested)
                return null;
            if(!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
            if(excluded.Count<1)
                return aeCore.g[158];
            if(AeJW1ww.Count < 1)
                return aeCore.g[159];
            List<List<string>> lis=new List<List<string>>();
            for (int i = 0; i < AeJW1ww.Count; i++)
                if(!excluded.Contains(i))
                    lis.Add(aeCore.Clone(AeJW1ww[i]));
            await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, lis, cts);
            await Ae0j7bb4y.Aew8g3g(cts);
            if(!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
            AeqxZ5g(Aej7z6gw);
            return null;
        }
        /// <summary>
        /// An index past the end is clamped to the last row, and a negative one replaces no row.
        /// The replacement list is inserted as given, while the other rows are cloned.
        /// </summary>
        public async Task<string> RecalcReplacing(int index, List<string> replacement, CancellationTokenSource cts) {
            if(cts.IsCancellationRequested)
                return null;
            if(!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
            List<List<string>> lis=new List<List<string>>();
            if(AeJW1ww.Count>0) {
                if(index >= AeJW1ww.Count)
                    index=AeJW1ww.Count-1;
                for (int i = 0; i < AeJW1ww.Count; i++)
                    if(index == i)
                        lis.Add(replacement);
                    else
                        lis.Add(aeCore.Clone(AeJW1ww[i]));
            }
            await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, lis, cts);
            await Ae0j7bb4y.Aew8g3g(cts);
            if(!aeCore.AeXVb0y)
                await aeCore.Aekz3bz;
            AeqxZ5g(Aej7z6gw);
            return null;
        }
    }
}
