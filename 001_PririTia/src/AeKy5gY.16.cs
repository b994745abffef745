/*
 * Routes one command string to a handler and returns an optional message. Fixed names switch the
 * mode held in AejJw7z and refresh the list in Ae0j7bb4y.Aex4qkz. Commands matched against entries
 * of aeCore.g run settings, copy, visualization, macro, replay, account and query work, and any
 * other command is inserted or run according to the mode left by earlier calls. Branches that
 * return early skip the closing step, while the final if/else chain falls through to it: a
 * non-empty result is shown, added to AejZwy, logged with the lowercased command, and AejZwy is
 * cleared. The longer handlers use try/finally so that AeQBJ and aeCore.AeQyKG still run when an
 * exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class AeKy5gY :INotifyPropertyChanged {
        /// <summary>
        /// Returns null when the token is already cancelled and for every branch that returns
        /// early; otherwise returns the message built in result, which may also be null.
        /// </summary>
        public async Task<string?> AekqK3v(string Aekqk3v,CancellationTokenSource cts) {
            // A token that is already cancelled stops the call before any mode change, window work
            // or logging.
            if (cts.IsCancellationRequested) return null;
            string? result = null;

            // These three literal comparisons are exact and case-sensitive. Each only changes the
            // mode, reloads the list and shows the window, then returns without logging.
            if (Aekqk3v == "Interactive") {
                AejJw7z = Ae2x1wXx.Interactive;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                return null;
            }

            if (Aekqk3v == "Quick Query") {
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                return null;
            }

            if (Aekqk3v == "AE Macro") {
                AejJw7z = Ae2x1wXx.Macro;
                await AebzX(true);//DisplayAvailableMacros into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                return null;
            }

            // Aegj9v and Ae0jZ3j2q finish before the list is scanned. The loop then opens only the
            // first name that does not start with "ᴁ": for ["ᴁ A", "Sales", "Costs"], it calls
            // AeBjb with "Sales" plus aeCore.g[296]. If the list is empty or every name starts
            // with "ᴁ", AeQBJ runs instead.
            if (Aekqk3v == aeCore.g[295]) {//AE Settings
                await Ae0j7bb4y.Aegj9v(cts);
                await Ae0j7bb4y.Ae0jZ3j2q(cts);
                bool found = false;
                foreach (string name in Ae0j7bb4y.Aex4qkz) {
                    if (name.StartsWith("ᴁ")) continue;
                    await Ae0j7bb4y.AeBjb(name + aeCore.g[296], cts);
                    found = true;
                    break;
                }
                if (!found) await AeQBJ(cts);
                return null;
            }

            // The selection is read once here, and the branches below use this value. The
            // visualization branch also checks Ae0j7bb4y.AeJkW2z directly.
            string? selection = Ae0j7bb4y.AeJkW2z;

            // An empty selection clears the parsed state by passing a new Ae4vQwW to AeX7zg1v.
            // Otherwise the parsed selection is stored, AeygY receives the raw text, and the
            // clipboard copy waits on aeCore.Aekz3bz while aeCore.AeXVb0y is false.
            if (Aekqk3v == aeCore.g[297]) {//AE Enclose in Quotes
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                if (String.IsNullOrEmpty(selection)) {
                    AeX7zg1v(new Ae4vQwW());
                    return null;
                }
                AeX7zg1v(Ae0j7bb4y.Ae2j6z7xW(selection));
                await Ae0j7bb4y.AeygY(selection, cts);
                //Copy to clipboard on STA thread
                if (!aeCore.AeXVb0y) await aeCore.Aekz3bz;
                await Ae0j7bb4y.Aejz7y6v(true, cts);
                // The value written to AevQbV.AejKBg before AeBGK differs by branch: false here
                // and in the visualization branch, true in the copy branch and in the query-mode
                // fallback.
                AevQbV.AejKBg=false;
                AevQbV.AeBGK();
                return null;
            }

            // This runs the same steps as the branch above but skips AeygY, the wait on
            // aeCore.Aekz3bz, and the hide step.
            if (Aekqk3v == aeCore.g[298]) {//AE Selection to Worksheet
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                if (string.IsNullOrEmpty(selection)) {
                    AeX7zg1v(new Ae4vQwW());
                    return null;
                }
                AeX7zg1v(Ae0j7bb4y.Ae2j6z7xW(selection));
                await Ae0j7bb4y.Aejz7y6v(true, cts);
                return null;
            }

            if (Aekqk3v == aeCore.g[299]) {//AE Copy
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                // Nothing is copied when Ae2q6x5w5w has no functions, and no message is shown in
                // that case. An empty selection instead produces the aeCore.g[300] message.
                if (Ae2q6x5w5w.Function.Count == 0) return null;

                if (string.IsNullOrEmpty(selection)) {
                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[300]);
                    return null;
                }
                //Fix worksheet and topleftcell
                if (Ae2q6x5w5w.Ae3j4bV0w.Count > 0) {
                    List<string> settings = new List<string>();
                    foreach (string line in Ae2q6x5w5w.Ae3j4bV0w) {
                        // When the selection contains '!', text before it becomes the worksheet and
                        // text after it becomes the top-left cell, e.g. "Sheet1!B3" gives "set
                        // worksheet=Sheet1" and "set topleftcell=B3". Other lines are kept as they
                        // are, in order.
                        if (line.Contains("set worksheet=") && selection.Contains('!'))
                            settings.Add("set worksheet=" + selection.Substring(0, selection.IndexOf(char.ToString('!'))));
                        else
                        if (line.Contains("set topleftcell=") && selection.Contains('!'))
                            settings.Add("set topleftcell=" + selection.Substring(selection.IndexOf(char.ToString('!')) + 1));
                        else settings.Add(line);
                    }
                    // The rewritten list replaces the old one, so Ae3qzqw below receives the
                    // worksheet and top-left cell taken from this selection.
                    Ae2q6x5w5w.Ae3j4bV0w = settings;
                }
                aeCore.AevQbV.AeJ7b5g8b(aeCore.g[301]);
                // Ae3qzqw writes from the selection using the adjusted Ae2q6x5w5w. The clipboard
                // copy and hide steps follow afterwards.
                await Ae0j7bb4y.Ae3qzqw(selection, Ae2q6x5w5w, cts);
                //Copy to clipboard on STA thread
                if (!aeCore.AeXVb0y) await aeCore.Aekz3bz;
                await Ae0j7bb4y.Aejz7y6v(true, cts);//CopyToClipboard           
                AevQbV.AejKBg = true;
                AevQbV.AeBGK();//Hide
                return null;
            }

            if (Aekqk3v == aeCore.g[302]) {//AE Create/Update Visualization
                if (string.IsNullOrEmpty(Ae0j7bb4y.AeJkW2z)) return null;
                Ae4vQwW parsed = Ae0j7bb4y.Ae2j6z7xW(Ae0j7bb4y.AeJkW2z);
                // Non-empty sections are collected in a fixed order, and null or empty lists are
                // skipped. A selection that parses to only Function and Filter gives two entries,
                // in that order.
                List<List<string>?> sections=new List<List<string>?>();
                if (parsed.Function is not null && parsed.Function.Count>0) sections.Add(parsed.Function);
                if (parsed.AeVgGw is not null && parsed.AeVgGw.Count > 0) sections.Add(parsed.AeVgGw);
                if (parsed.Aev0qG6b is not null && parsed.Aev0qG6b.Count > 0) sections.Add(parsed.Aev0qG6b);
                if (parsed.Filter is not null && parsed.Filter.Count > 0) sections.Add(parsed.Filter);
                if (parsed.Sort is not null && parsed.Sort.Count > 0) sections.Add(parsed.Sort);
                if (parsed.Top is not null && parsed.Top.Count > 0) sections.Add(parsed.Top);
                if (parsed.Ae2j0wY5y is not null && parsed.Ae2j0wY5y.Count > 0) sections.Add(parsed.Ae2j0wY5y);
                if (parsed.Ae3j4bV0w is not null && parsed.Ae3j4bV0w.Count > 0) sections.Add(parsed.Ae3j4bV0w);

                // A new entry is created only when the selection is not already among the names
                // from AeQqBK. Otherwise the aeCore.g[303] message is shown with the selection
                // appended.
                if (!Ae0j7bb4y.AeQqBK().Contains(selection)) {
                    // The new entry is created first, then Aew8g3g deletes the paragraph and
                    // AeqxZ5g and AeygY receive the name before the copy and hide steps. The mode
                    // then switches to Macro so the macro list is shown again.
                    await Ae0j7bb4y.Aeqj0xB(selection,sections,cts);
                    await Ae0j7bb4y.Aew8g3g(cts);//DeleteParagraph
                    AeqxZ5g(selection);
                    await Ae0j7bb4y.AeygY(selection, cts);
                    await Ae0j7bb4y.Aejz7y6v(true, cts);//CopyToClipboard           
                    AevQbV.AejKBg=false;
                    AevQbV.AeBGK();//Hide
                    AejJw7z = Ae2x1wXx.Macro; //To support Macros
                    await AebzX(true);//DisplayAvailableMacros into Ae0j7bb4y.Aex4qkz
                    aeCore.AevQbV.AeB8gx();//Show
                    return null;
                }

                aeCore.AevQbV.AeJ7b5g8b(aeCore.g[303] + selection);
                return null;
            }

            // Every "ᴁ" is removed to form the name passed to Ae3jwJ7k, so "ᴁReport" becomes
            // "Report" and "Lib.ᴁRun" becomes "Lib.Run". The window is hidden afterwards and
            // nothing is logged.
            if (Aekqk3v.StartsWith("ᴁ") || Aekqk3v.Contains(".ᴁ")) {//Macro .ᵃᵉfunction
                string className = Aekqk3v.Replace("ᴁ",string.Empty);
                await Ae3jwJ7k(className,null,cts);
                await AeQBJ(cts); //Hide window
                return null;
            }

            //Excel Named Formulas or Sheet Functions
            string? query = null;
            // An empty command runs no handler, but it still reaches the closing log step with a
            // null result.
            if (string.IsNullOrEmpty(Aekqk3v)) { }
            else if (Aekqk3v == aeCore.g[304]) { //AE Ensure Minimized
                // The choice list returned by Ae7qyKv is discarded here. The call is made with an
                // empty list and the sizes 700 and 800.
                await Ae7qyKv(aeCore.g[305],new List<string>(),700,800,cts);
            } else if (Aekqk3v==aeCore.g[310] || Aekqk3v== aeCore.g[311]) {//AE Account
                // In this branch and the three below, aeCore.Aejx7q6q is awaited first and
                // aeCore.AeQyKG runs in the finally block. The two calls are therefore paired even
                // when an exception escapes.
                await aeCore.Aejx7q6q();
                try {
                    try {
                        if (Ae0j7bb4y.Ae4q1bkX()) {
                            result = await AebwX(false,cts);// Alerts into aeAccountJson
                        }
                        // The second source is tried only when the first produced nothing, AeqWxZ
                        // allows it and the token is not cancelled.
                        if (string.IsNullOrEmpty(result) && Ae0j7bb4y.AeqWxZ() && !cts.IsCancellationRequested) {
                            result = await Ae2yWW(false,cts);// Alerts into aeAccountJsonOnline
                        }
                    } catch(Exception ex) {
                        // An exception is logged under aeCore.g[310], and its message becomes the
                        // result. That message is then shown and logged at the end like any other
                        // result.
                        aeCore.AeQbx0z(aeCore.g[310],ex);
                        result = ex.Message;
                    }
                } finally {
                    await AeQBJ(cts); //Hide window
                    await aeCore.AeQyKG();//Main/UI Thread
                }
            } else if (Aekqk3v==aeCore.g[312]) {//AE Automated Table
                await aeCore.Aejx7q6q();
                AejJw7z = Ae2x1wXx.Macro;
                await AebzX(true);//DisplayAvailableMacros into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                // The list is shown and given 50 ms before the paragraph is deleted and the macro
                // list is read.
                await Task.Delay(50);//Without delay won't find sometimes
                try {
                    await Ae0j7bb4y.Aew8g3g(cts);//DeleteParagraph
                    await Ae7qB8ky(cts);//WaitForOneMoreInMacros
                    //Find last MacroClasses
                    List<string> macroClasses = Ae0j7bb4y.AeQqBK();//MacroClassNames(default, higherFolder)
                    List<string> choices = new();//Display potential choices
                    if (macroClasses.Count>0) {
                        choices = await Ae7qyKv(aeCore.g[313],macroClasses, 400,600,cts);
                    }
                    //Execute MacroClass
                    if (choices.Count == 1 && choices[0].StartsWith('!')) result = choices[0];
                    else {
                        // Classes run in the order chosen, and empty names are skipped.
                        // Cancellation is checked before each class. A result starting with
                        // aeCore.g[107] is cleared so the next class still runs. The first other
                        // non-empty result stops the loop: for choices ["A", "B", "C"] where A
                        // returns null and B returns text, C never runs.
                        foreach (string className in choices) {
                            if (string.IsNullOrEmpty(className)) continue;
                            Clear();
                            aeCore.AevQbV.AeJ7b5g8b(aeCore.g[315] + className);
                            if (cts.IsCancellationRequested) {
                                result = aeCore.g[316] + className;//Canceled
                                break;
                            }

                            result = await AejZJx(className,cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = aeCore.g[316] + className;//Canceled
                            if (!string.IsNullOrEmpty(result) && result.StartsWith(aeCore.g[107])) result=null;//Quotes '
                            if (!string.IsNullOrEmpty(result)) break;
                        }
                    }
                } finally {
                    await AeQBJ(cts); //Hide window
                    await aeCore.AeQyKG();//Main/UI Thread
                }
            } else if (Aekqk3v==aeCore.g[317]) {//AE Replay MacroClass
                await aeCore.Aejx7q6q();
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                await Task.Delay(50);//Without delay won't find sometimes
                try {
                    await Ae0j7bb4y.AeYG6w(cts);
                    List<string> names = Ae0j7bb4y.Ae6j2zXB();
                    List<string> choices = new();//Display potential choices
                    if (names.Count > 0) {
                        choices = await Ae7qyKv(aeCore.g[313],names, 400,600,cts);
                    }
                    if (choices.Count == 1 && choices[0].StartsWith('!')) result = choices[0];
                    else {
                        // Choices whose parse has no function are skipped. This loop does not stop
                        // on a non-empty result, so result holds the last run's message unless
                        // cancellation breaks the loop first.
                        foreach (string name in choices) {
                            Clear();
                            Ae4vQwW parsed = Ae0j7bb4y.Ae2j6z7xW(name);
                            if (parsed.Function.Count <= 0) continue;
                            aeCore.AevQbV.AeJ7b5g8b(aeCore.g[319] + name);
                            if (cts.IsCancellationRequested) {
                                result = aeCore.g[316] + name;//Canceled
                                break;
                            }

                            result = await Ae7jZXY(parsed,cts);
                            // The cancel message is used only when the run itself returned
                            // nothing. A non-empty message from a cancelled run is kept.
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = aeCore.g[316] + name;//Canceled
                        }
                    }
                } finally {
                    await AeQBJ(cts); //Hide window
                    await aeCore.AeQyKG();//Main/UI Thread
                }
            } else if (Aekqk3v==aeCore.g[320]) {//AE Replay Text at topleftcell in active worksheet
                await aeCore.Aejx7q6q();
                AejJw7z = Ae2x1wXx.Query;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                await Task.Delay(50);//Without delay won't find sometimes
                try {
                    Clear();
                    await Ae0j7bb4y.AeYG6w(cts);
                    // Only the current selection is replayed. A cancelled run with an empty result
                    // reports aeCore.g[48].
                    Ae4vQwW parsed = Ae0j7bb4y.Ae2j6z7xW(selection);
                    if (parsed.Function.Count > 0) {
                        aeCore.AevQbV.AeJ7b5g8b(aeCore.g[319] + selection);
                        result = await Ae7jZXY(parsed,cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) result = aeCore.g[48];
                    }
                } finally {
                    await AeQBJ(cts); //Hide window
                    await aeCore.AeQyKG();//Main/UI Thread
                }
            } else if (Aekqk3v==aeCore.g[321]) {//AE Quick Query
                AejJw7z = Ae2x1wXx.Query;
                query = selection;
                await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                aeCore.AevQbV.AeB8gx();//Show
                Clear();
                // Ae8k2x1vq holds aeCore.g[322] while the query runs and is reset to null below
                // once the branch completes.
                Ae8k2x1vq = aeCore.g[322];
                await Ae0j7bb4y.AeYG6w(cts);//Find worksheets
                Ae4vQwW parsed = Ae0j7bb4y.Ae2j6z7xW(query);
                if (parsed.Function is not null && parsed.Function.Count > 0) {
                    List<string>? functions=parsed.Function;
                    if (functions!=null && functions.Count>0) {
                        // Only the last function of the parsed query is sent to AeV7g0x, and only
                        // when it is longer than five characters. Before sending, aeCore.g[151] is
                        // replaced with aeCore.g[323] in it.
                        string lastFunction = functions[functions.Count-1];
                        if (lastFunction is not null && lastFunction.Length > 5) {
                            lastFunction = lastFunction.Replace(aeCore.g[151],aeCore.g[323]);//must start with IIF (lambda)
                            Task<Ae4vQwW> answerTask = AeV7g0x(lastFunction, parsed, query, cts);
                            Ae4vQwW answer = await answerTask;
                            // The answer's message becomes the result even after cancellation. The
                            // write-back and clipboard steps run only when the token is not
                            // cancelled, and Ae3qzqw runs only when the answer carries functions.
                            result = answer.AeVgZ3b;
                            if (!cts.IsCancellationRequested) {
                                if (answer.Function is not null && answer.Function.Count > 0) {
                                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[301]);
                                    await Ae0j7bb4y.Ae3qzqw(query, answer, cts);
                                }
                                await AeQBJ(cts);//Main/UI
                                await Ae0j7bb4y.Aejz7y6v(true, cts);//Copy to clipboard on STA thread
                            }
                        }
                    }
                }
                Ae8k2x1vq=null;
            } else {
                // In Query mode, a name found in Ae1qK7yZ or AeQk1yQ switches the mode to
                // Interactive. The command is then handled by the Interactive branch below, in
                // this call and in later ones.
                if (AejJw7z==Ae2x1wXx.Query && (Ae1qK7yZ.Contains(Aekqk3v) || AeQk1yQ.Contains(Aekqk3v))) {//Excel functions
                    AejJw7z = Ae2x1wXx.Interactive;
                    await AebzX();//DisplayCategoricalNames into Ae0j7bb4y.Aex4qkz
                    aeCore.AevQbV.AeB8gx();//Show
                }

                //Insert text into Excel
                await Ae0j7bb4y.Ae0jZ3j2q(cts);
                if (AejJw7z==Ae2x1wXx.Interactive) {
                    Ae8k2x1vq=aeCore.g[324];
                    result = await Aeb0w9q(Aekqk3v, cts);
                    await AeQBJ(cts);
                    Ae8k2x1vq=null;
                } else if (AejJw7z==Ae2x1wXx.Query) {//Excel Mode
                    Ae8k2x1vq=aeCore.g[326];
                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[319] + Aekqk3v);
                    // A command without '.' is not run; it only produces the aeCore.g[327]
                    // message. The clipboard copy and hide steps still run.
                    if (Aekqk3v.Contains('.')) {
                        await Ae0j7bb4y.AeYG6w(cts);
                        result = await Ae6qkwj(Aekqk3v, selection,cts);
                        await AeQBJ(cts);
                    } else result = aeCore.g[327];

                    Ae8k2x1vq=null;

                    //Copy to clipboard on STA thread
                    if (!aeCore.AeXVb0y) await aeCore.Aekz3bz;
                    await Ae0j7bb4y.Aejz7y6v(true, cts);//CopyToClipboard
                    AevQbV.AejKBg = true;
                    AevQbV.AeBGK();//Hide
                } else if (AejJw7z==Ae2x1wXx.Macro) {
                    Ae8k2x1vq=aeCore.g[328];

                    //1. Edit the .ᵃᵉfunction in Instant Edit Mode
                    if (!Ae0j7bb4y.Aex4qkz.Contains("ᴁ PririTia Macros")) await Ae0j7bb4y.Aej7xz8j("ᴁ PririTia Macros", cts);
                    aeCore.AevQbV.AeJ7b5g8b(aeCore.g[315] + Aekqk3v);
                    // When Aej7z6gw is set, Aeyjw is -1 and AeJW1ww has items, the user is asked
                    // through AeQwXQ. "OK" sets Aeyjw to the count of AeJW1ww. Any other answer
                    // clears Aej7z6gw, so a new name is chosen below.
                    if (!string.IsNullOrEmpty(Aej7z6gw) && Aeyjw==-1 && AeJW1ww.Count>0) {                                    
                        if (await aeCore.AevQbV.AeQwXQ(aeCore.g[329], cts) == "OK") {//Instant Edit
                            Aeyjw = AeJW1ww.Count;
                        } else {//Cancelled Change Name
                            Aej7z6gw=null;
                        }
                    }

                    if (string.IsNullOrEmpty(Aej7z6gw)) {//Create a file if not created from Instant Edit
                        Clear();
                        await Ae0j7bb4y.Aew8g3g(cts);//DeleteParagraph
                        string fileName = selection;
                        List<string> existing = Ae0j7bb4y.AeQqBK();
                        // A taken name gets the smallest free number between aeCore.g[229] and
                        // aeCore.g[330]. If "Q" and "Q" + g[229] + "1" + g[330] both exist, i
                        // stops at 2.
                        if (existing.Contains(fileName)) {
                            int i = 1;
                            while (existing.Contains(fileName + aeCore.g[229]+i.ToString()+ aeCore.g[330])) i++;
                            fileName += aeCore.g[229] + i.ToString() + aeCore.g[330];
                        }
                        Aej7z6gw = fileName;
                    }
                    // AeqK8wq runs after Aej7z6gw holds either the kept name from the prompt or
                    // the new unique name.
                    result = await AeqK8wq(Aekqk3v,cts);
                    Ae8k2x1vq=null;
                    await AeQBJ(cts);
                }
            }

            // Only a non-empty result is shown and added to AejZwy. The log below runs either way.
            if (!String.IsNullOrEmpty(result)) {
                aeCore.AevQbV.AeJ7b5g8b(result);
                AejZwy.Add(result);
            }
            // The entries in AejZwy are logged under the lowercased command and then cleared, so
            // the next call starts with an empty list. The wait that follows holds the return
            // until aeCore.Aekz3bz completes whenever aeCore.AeXVb0y is false.
            aeCore.AeqWXY(Aekqk3v.ToLower(),AejZwy?.ToArray());//Log
            AejZwy.Clear();
            //Copy to clipboard on STA thread
            if (!aeCore.AeXVb0y) await aeCore.Aekz3bz;

            return result;
        }
    }
}
