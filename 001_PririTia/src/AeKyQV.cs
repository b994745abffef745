/*
 * Converts text values into enum members by ordered ordinal comparison, keeps a cached copy of one
 * named rule's grid in step with its source, and runs rules by executing their line blocks one
 * after another through Ae1qQqx. Aeb7bJ walks the names from Ae2jBjj.Ae5jZZB and hands each rule
 * with function lines to AeJzzy, which builds the block list in a fixed order and stops at the
 * first error. AeVyK builds a rule from raw text: it runs the generated function lines, then
 * either returns them with the template's blocks or passes on to AeVyv and runs the rule's
 * AeJB0q1x block. Fields such as AejzyJ, Aek3xQ9w and AeJWBz are shared between these methods, so
 * overlapping runs would overwrite each other's state. AejYWb copies a table column by column.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
//
namespace PririTia
{
    using static aeCore;
    //
    public partial class AeKyQV: INotifyPropertyChanged
    {
        /// <summary>
        /// Null or empty input and any unmatched value both return Ae8vWQ9j, so a caller cannot
        /// tell them apart. The comparisons are case-sensitive whole-string matches, tried in order
        /// with the first match winning.
        /// </summary>
        public static AeJvqJ Aeq0g1b3y(string value)
        {
            if (string.IsNullOrEmpty(value)) { return AeJvqJ.Ae8vWQ9j; }
            if (value.Equals(g[365], StringComparison.Ordinal)) { return AeJvqJ.AeVQYg; }
            if (value.Equals(g[377], StringComparison.Ordinal)) { return AeJvqJ.Ae0x0y5bG; }
            if (value.Equals(g[393], StringComparison.Ordinal)) { return AeJvqJ.AexQ4vk; }
            if (value.Equals(g[394], StringComparison.Ordinal)) { return AeJvqJ.Ae4qjKw; }
            if (value.Equals(g[395], StringComparison.Ordinal)) { return AeJvqJ.Aek5qq4k; }
            if (value.Equals(g[396], StringComparison.Ordinal)) { return AeJvqJ.Aeqybx; }
            return AeJvqJ.Ae8vWQ9j;
        }
        //
        public static AeJGK1j Ae6jxJq(string value)
        {
            // Same pattern as Aeq0g1b3y. Entries 365 and 377 are shared with it and map to the
            // same-named members AeVQYg and Ae0x0y5bG of this enum.
            if (string.IsNullOrEmpty(value)) { return AeJGK1j.Ae8vWQ9j; }
            if (value.Equals(g[365], StringComparison.Ordinal)) { return AeJGK1j.AeVQYg; }
            if (value.Equals(g[377], StringComparison.Ordinal)) { return AeJGK1j.Ae0x0y5bG; }
            if (value.Equals(g[397], StringComparison.Ordinal)) { return AeJGK1j.AeVQy5y; }
            if (value.Equals(g[398], StringComparison.Ordinal)) { return AeJGK1j.AeVV7q2v; }
            if (value.Equals(g[399], StringComparison.Ordinal)) { return AeJGK1j.AeJ8x7z9w; }
            if (value.Equals(g[400], StringComparison.Ordinal)) { return AeJGK1j.Ae2jkgW; }
            if (value.Equals(g[401], StringComparison.Ordinal)) { return AeJGK1j.Ae4jy2z5w; }
            if (value.Equals(g[402], StringComparison.Ordinal)) { return AeJGK1j.Aek0wQz; }
            return AeJGK1j.Ae8vWQ9j;
        }
        //
        public static Aej2k3w4y Ae6qg5bx(string value)
        {
            if (string.IsNullOrEmpty(value)) { return Aej2k3w4y.Ae8vWQ9j; }
            // These checks are prefix tests, not exact matches. If a value starts with more than
            // one listed prefix, the check that comes first decides the result, so reordering
            // these lines can change the mapping.
            if (value.StartsWith(g[403], StringComparison.Ordinal)) { return Aej2k3w4y.AekQqG; }
            if (value.StartsWith(g[404], StringComparison.Ordinal)) { return Aej2k3w4y.AexK9vz; }
            if (value.StartsWith(g[405], StringComparison.Ordinal)) { return Aej2k3w4y.Aekqqw; }
            if (value.StartsWith(g[406], StringComparison.Ordinal)) { return Aej2k3w4y.Ae1xK2k9w; }
            if (value.StartsWith(g[407], StringComparison.Ordinal)) { return Aej2k3w4y.Ae6jGX1b; }
            if (value.StartsWith(g[408], StringComparison.Ordinal)) { return Aej2k3w4y.Aex8kk0y; }
            if (value.StartsWith(g[409], StringComparison.Ordinal)) { return Aej2k3w4y.AeKQzg; }
            if (value.StartsWith(g[410], StringComparison.Ordinal)) { return Aej2k3w4y.AeXkX9w; }
            if (value.StartsWith(g[411], StringComparison.Ordinal)) { return Aej2k3w4y.Ae2kQz7w; }
            return Aej2k3w4y.Ae8vWQ9j;
        }
        //
        public static Ae1kJ0zw Ae0x5qwg(string value)
        {
            if (string.IsNullOrEmpty(value)) { return Ae1kJ0zw.Ae8vWQ9j; }
            // These are prefix tests as well, tried in order. Any value that matches none of the
            // prefixes falls back to Ae8vWQ9j.
            if (value.StartsWith(g[412], StringComparison.Ordinal)) { return Ae1kJ0zw.Ae5bz1v3v; }
            if (value.StartsWith(g[413], StringComparison.Ordinal)) { return Ae1kJ0zw.AevwJq; }
            if (value.StartsWith(g[414], StringComparison.Ordinal)) { return Ae1kJ0zw.AekwZG; }
            if (value.StartsWith(g[415], StringComparison.Ordinal)) { return Ae1kJ0zw.AeVvj3z; }
            if (value.StartsWith(g[416], StringComparison.Ordinal)) { return Ae1kJ0zw.Ae7k5w8jb; }
            if (value.StartsWith(g[417], StringComparison.Ordinal)) { return Ae1kJ0zw.Aev3wJx; }
            return Ae1kJ0zw.Ae8vWQ9j;
        }
        //
        public static Ae6jqGY AeQ0vyG(string value)
        {
            if (string.IsNullOrEmpty(value)) { return Ae6jqGY.Ae8vWQ9j; }
            if (value.Equals(g[418], StringComparison.Ordinal)) { return Ae6jqGY.Ae3v6vjG; }
            if (value.Equals(g[419], StringComparison.Ordinal)) { return Ae6jqGY.AekQ7j4w; }
            if (value.Equals(g[420], StringComparison.Ordinal)) { return Ae6jqGY.AeKkkk; }
            if (value.Equals(g[421], StringComparison.Ordinal)) { return Ae6jqGY.AexKVq; }
            // This is the only prefix test in this method; the checks around it need an exact
            // match. Because it comes before the exact checks for entries 423 to 429, a value that
            // starts with entry 422 never reaches them.
            if (value.StartsWith(g[422], StringComparison.Ordinal)) { return Ae6jqGY.Ae0k9q0j3z; }
            if (value.Equals(g[423], StringComparison.Ordinal)) { return Ae6jqGY.AeXkv3j; }
            if (value.Equals(g[424], StringComparison.Ordinal)) { return Ae6jqGY.Ae9k7kKV; }
            if (value.Equals(g[425], StringComparison.Ordinal)) { return Ae6jqGY.AekKxq; }
            if (value.Equals(g[426], StringComparison.Ordinal)) { return Ae6jqGY.AeX2k1kz; }
            if (value.Equals(g[427], StringComparison.Ordinal)) { return Ae6jqGY.AeKqQ6x; }
            if (value.Equals(g[428], StringComparison.Ordinal)) { return Ae6jqGY.AeXKk6j; }
            if (value.Equals(g[429], StringComparison.Ordinal)) { return Ae6jqGY.Aek5kxj; }
            return Ae6jqGY.Ae8vWQ9j;
        }
        //
        public static AeJ8bvk Ae5j0qKj(string value)
        {
            if (string.IsNullOrEmpty(value)) { return AeJ8bvk.Ae8vWQ9j; }
            if (value.Equals(g[430], StringComparison.Ordinal)) { return AeJ8bvk.AeVv8qW; }
            if (value.Equals(g[431], StringComparison.Ordinal)) { return AeJ8bvk.AeJGjG; }
            if (value.Equals(g[432], StringComparison.Ordinal)) { return AeJ8bvk.Aex0qV1x; }
            if (value.Equals(g[433], StringComparison.Ordinal)) { return AeJ8bvk.Aev0wz8b; }
            if (value.Equals(g[434], StringComparison.Ordinal)) { return AeJ8bvk.Aexqvv; }
            if (value.Equals(g[435], StringComparison.Ordinal)) { return AeJ8bvk.AeX4k0kQ; }
            // This check is a prefix match placed among exact matches. Any value starting with
            // entry 436 is caught here before the later exact checks run.
            if (value.StartsWith(g[436], StringComparison.Ordinal)) { return AeJ8bvk.AeBZ6v9k; }
            if (value.Equals(g[437], StringComparison.Ordinal)) { return AeJ8bvk.AeK1wq2j; }
            if (value.Equals(g[438], StringComparison.Ordinal)) { return AeJ8bvk.AekKKJ; }
            if (value.Equals(g[439], StringComparison.Ordinal)) { return AeJ8bvk.Ae3bZ4bV; }
            if (value.Equals(g[440], StringComparison.Ordinal)) { return AeJ8bvk.AeKw5zW; }
            if (value.Equals(g[441], StringComparison.Ordinal)) { return AeJ8bvk.Aevvqb; }
            if (value.Equals(g[442], StringComparison.Ordinal)) { return AeJ8bvk.AeJ2g0j6w; }
            if (value.Equals(g[443], StringComparison.Ordinal)) { return AeJ8bvk.AeXkX8y; }
            if (value.Equals(g[444], StringComparison.Ordinal)) { return AeJ8bvk.AeVqwV; }
            if (value.Equals(g[445], StringComparison.Ordinal)) { return AeJ8bvk.Ae8b1zbz; }
            if (value.Equals(g[446], StringComparison.Ordinal)) { return AeJ8bvk.Ae2b6zbQ; }
            if (value.Equals(g[447], StringComparison.Ordinal)) { return AeJ8bvk.AeK7w0q1b; }
            if (value.Equals(g[448], StringComparison.Ordinal)) { return AeJ8bvk.AeKW6q7v; }
            if (value.Equals(g[449], StringComparison.Ordinal)) { return AeJ8bvk.AeKkj3w; }
            if (value.Equals(g[450], StringComparison.Ordinal)) { return AeJ8bvk.Aev5qwJ; }
            return AeJ8bvk.Ae8vWQ9j;
        }
        //
        public static Aekgz2j Ae6x9yWw(string value)
        {
            if (string.IsNullOrEmpty(value)) { return Aekgz2j.Ae8vWQ9j; }
            if (value.Equals(g[451], StringComparison.Ordinal)) { return Aekgz2j.Aebzvx; }
            if (value.Equals(g[452], StringComparison.Ordinal)) { return Aekgz2j.Ae1kKk6x; }
            if (value.Equals(g[453], StringComparison.Ordinal)) { return Aekgz2j.AeXkK3g; }
            if (value.Equals(g[454], StringComparison.Ordinal)) { return Aekgz2j.Aek2k5xb; }
            if (value.Equals(g[455], StringComparison.Ordinal)) { return Aekgz2j.Aev1qYw; }
            if (value.Equals(g[456], StringComparison.Ordinal)) { return Aekgz2j.AekqqZ; }
            // This check is a prefix match; the checks before and after it need an exact match.
            if (value.StartsWith(g[457], StringComparison.Ordinal)) { return Aekgz2j.Aev3q4wZ; }
            if (value.Equals(g[458], StringComparison.Ordinal)) { return Aekgz2j.Ae5kqq2j; }
            // The entries 440, 441, 447, 448 and 439 are the same ones that Ae5j0qKj uses, and
            // they map to the same-named members of this enum.
            if (value.Equals(g[440], StringComparison.Ordinal)) { return Aekgz2j.AeKw5zW; }
            if (value.Equals(g[441], StringComparison.Ordinal)) { return Aekgz2j.Aevvqb; }
            if (value.Equals(g[447], StringComparison.Ordinal)) { return Aekgz2j.AeK7w0q1b; }
            if (value.Equals(g[448], StringComparison.Ordinal)) { return Aekgz2j.AeKW6q7v; }
            if (value.Equals(g[439], StringComparison.Ordinal)) { return Aekgz2j.Ae3bZ4bV; }
            return Aekgz2j.Ae8vWQ9j;
        }
        //
        public static AeG6w4y Ae1qq1j4x(string value)
        {
            // Every check here is an exact match; unmatched or empty input yields Ae8vWQ9j.
            if (string.IsNullOrEmpty(value)) { return AeG6w4y.Ae8vWQ9j; }
            if (value.Equals(g[459], StringComparison.Ordinal)) { return AeG6w4y.AeKWQy; }
            if (value.Equals(g[460], StringComparison.Ordinal)) { return AeG6w4y.Ae9vvq9g; }
            if (value.Equals(g[461], StringComparison.Ordinal)) { return AeG6w4y.Ae3v7w9zv; }
            if (value.Equals(g[462], StringComparison.Ordinal)) { return AeG6w4y.AevVxZ; }
            if (value.Equals(g[463], StringComparison.Ordinal)) { return AeG6w4y.Ae1kK3xZ; }
            if (value.Equals(g[464], StringComparison.Ordinal)) { return AeG6w4y.Aev8qW6b; }
            if (value.Equals(g[465], StringComparison.Ordinal)) { return AeG6w4y.Aek1kK5q; }
            if (value.Equals(g[466], StringComparison.Ordinal)) { return AeG6w4y.AeVVx9x; }
            return AeG6w4y.Ae8vWQ9j;
        }
        //
        internal void AeQJy5w(string ruleName)
        {
            // Whatever path is taken inside, including the exception path, Ae2yg0x is then called
            // with AejZ6yq, followed by Aek5gy.
            try
            {
                // The cache is only refreshed for a non-empty name that exists in Ae2jBjj.AejzBy.
                // A missing name, or a null or empty one, sends control to AejzJ8x instead.
                if (!string.IsNullOrEmpty(ruleName) && Ae2jBjj.AejzBy.ContainsKey(ruleName))
                {
                    // Switching to a different rule resets Ae6y1z8y to -1 and replaces the cached
                    // grid outright. Asking again for the same name keeps Ae6y1z8y and only
                    // updates the grid if its contents differ.
                    if (AejZ6yq != ruleName)
                    {
                        Ae6y1z8y = -1;
                        AejZ6yq = ruleName;
                        Ae0j4wxg = Clone(Ae2jBjj.AejzBy[ruleName]);
                    }
                    else
                    {
                        // The fresh grid is compared with the cached one: first the row count,
                        // then each row's length, then each cell by ordinal string equality. The
                        // loop stops at the first difference. For example, cached [[a,b],[c]]
                        // against current [[a,b],[c,d]] matches on row 0, then finds row 1 has
                        // length 1 against 2 and marks the grid changed.
                        bool changed = false;
                        List<List<string>> current = Clone(Ae2jBjj.AejzBy[ruleName]);
                        if (current.Count == Ae0j4wxg.Count)
                        {
                            for (int row = 0; row < Ae0j4wxg.Count; row ++)
                            {
                                if (current[row].Count == Ae0j4wxg[row].Count)
                                {
                                    for (int col = 0; col < Ae0j4wxg[row].Count; col ++)
                                    {
                                        if (current[row][col] != Ae0j4wxg[row][col]) { changed = true; break; }
                                    }
                                }
                                else
                                {
                                    changed = true;
                                }
                                //
                                if (changed) { break; }
                            }
                        }
                        else
                        {
                            changed = true;
                        }
                        //
                        if (changed)
                        {
                            // The cached grid is only replaced when a difference was found, so an
                            // unchanged grid keeps its existing list.
                            Ae0j4wxg = current;
                        }
                    }
                }
                else
                {
                    // A name that is null, empty or unknown leads here.
                    AejzJ8x();
                }
            }
            catch (Exception ex)
            {
                //
                aeCore.AeqbzQ(g[467], ex);
                //
                AejzJ8x();
            }
            //
            Ae2yg0x(AejZ6yq);
            //
            Aek5gy();
        }
        //
        internal async Task<string> Aeb7bJ(bool runAll, System.Threading.CancellationTokenSource cts)
        {
            //
            if (cts.IsCancellationRequested) { return null; }
            //
            string result = null;
            //
            await Ae2jBjj.Ae2yYB(cts);
            //
            List<string> ruleNames = Ae2jBjj.Ae5jZZB();
            //
            foreach (string ruleName in ruleNames)
            {
                //
                if (cts.IsCancellationRequested) { break; }
                //
                Aevz9y3g.AeJbV8q(g[315] + ruleName);
                // Clear runs before every rule, so no state from one rule carries into the next.
                Clear();
                AevQZ9q rule = Ae2jBjj.Aej0z1zW(ruleName);
                // A rule with no function lines is skipped without running and without producing
                // an error.
                if (rule.Function.Count > 0)
                {
                    string error = await AeJzzy(rule, cts);
                    // If cancellation happens but no error text came back, the g[48] text is used
                    // as the error, so a cancelled rule still appears in the result.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error)) { error = g[48]; }
                    if (!string.IsNullOrEmpty(error))
                    {
                        // Errors are joined one per line. Each line is "!" followed by the rule
                        // name, the g[468] separator and the error. Result stays null when no rule
                        // fails.
                        if (!string.IsNullOrEmpty(result)) { result += System.Environment.NewLine; }
                        result += "!" + ruleName + g[468] + (error);
                        // Without runAll, the first failing rule ends the loop and later rules are
                        // not run.
                        if (!runAll) { break; }
                    }
                }
                // A 50 ms pause follows every rule, including the skipped ones.
                await Task.Delay(50);
            }
            return result;
        }
        //
        internal async Task<string> AeJzzy(AevQZ9q rule, System.Threading.CancellationTokenSource cts)
        {
            //
            if (cts.IsCancellationRequested) { return null; }
            //
            AejzyJ = rule.Name;
            // Aek3xQ9w is false for a plain rule run; AeVyK sets it to true instead.
            Aek3xQ9w = false;
            //
            try
            {
                // AeJWBz is emptied and AeJ1wb5v is called before any block runs.
                AeJWBz.Clear();
                AeJ1wb5v();
                // If the check on Aevz9y3g.Ae0v6k1jG fails, an "!Error" string is returned before
                // any block runs.
                if (!Aevz9y3g.AeJ5gVw(Aevz9y3g.Ae0v6k1jG))
                {
                    return "!Error " + g[471];
                }
                // Blocks always run in this order: Function first, then the six middle blocks,
                // then AeJB0q1x last, with empty blocks left out. The middle six are only included
                // when Ae0v6k1jG equals Ae0x0qzx. For example, a rule with Function and Filter
                // gives [Function, Filter] when that holds, and [Function] when it does not.
                List<List<string>> blocks = new List<List<string>>();
                if (rule.Function.Count > 0) { blocks.Add(rule.Function); }
                //
                if(aeCore.Aevz9y3g.Ae0v6k1jG == aeCore.Ae0x0qzx)
                {
                    if (rule.Aev8g2qB.Count > 0) { blocks.Add(rule.Aev8g2qB); }
                    if (rule.AevqZ0g.Count > 0) { blocks.Add(rule.AevqZ0g); }
                    if (rule.Filter.Count > 0) { blocks.Add(rule.Filter); }
                    if (rule.Sort.Count > 0) { blocks.Add(rule.Sort); }
                    if (rule.Top.Count > 0) { blocks.Add(rule.Top); }
                    if (rule.AeJ0w7jw.Count > 0) { blocks.Add(rule.AeJ0w7jw); }
                }
                if (rule.AeJB0q1x.Count > 0) { blocks.Add(rule.AeJB0q1x); }
                //
                foreach (List<string> block in blocks)
                {
                    //
                    string error = await Ae1qQqx(block, false, cts);
                    // A cancellation with no error text is turned into the g[48] text, so the loop
                    // stops here rather than running the next block.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error)) { error = g[48]; }
                    if (!string.IsNullOrEmpty(error))
                    {
                        // AeJ1wb5v is called on the error path too, before the error of the first
                        // failing block is returned.
                        AeJ1wb5v();
                        return error;
                    }
                }
                //
                AeJ1wb5v();
                // Null means that every block ran without error.
                return null;
            }
            catch (Exception ex)
            {
                // On an exception the error is logged, AeQ9w1qW is called, and an "!Exception"
                // message built from the exception text is returned instead of rethrowing.
                aeCore.AeqbzQ(g[515], ex);
                AeQ9w1qW();
                string message = ("!Exception " + g[516] + (ex == null ? (string)null : ex.Message));
                // If the message contains entry 489, the exception text is replaced with the fixed
                // entry 517.
                if (message.Contains(g[489])) { message = "!Exception " + g[517]; }
                return message;
            }
        }
        //
        internal async Task<AevQZ9q> AeVyK(string text, AevQZ9q template, string target, System.Threading.CancellationTokenSource cts)
        {
            //
            AevQZ9q rule = new AevQZ9q();
            //
            if (cts.IsCancellationRequested) { return rule; }
            //
            rule.Name = target;
            // Empty text returns a rule that has only Name set.
            if (string.IsNullOrEmpty(text))
            {
                return rule;
            }
            List<string> outputLines = new List<string>();
            // The target is split at its first '!'. The text before it becomes the sheet name with
            // g[168] removed; the text after it becomes the cell with g[169] removed and converted
            // to upper case. For example, "Data!b2" gives sheet "Data" and cell "B2", provided
            // neither removed string occurs in it.
            if (!string.IsNullOrEmpty(target) && target.Contains('!'))
            {
                string sheet = target.Substring(0, target.IndexOf('!')).Replace(g[168], "");
                string cell = target.Substring(target.IndexOf('!') + 1).Replace(g[169], "").ToUpper();
                outputLines.Add("FUNCTION " + g[351] + target);
                outputLines.Add("set worksheet=" + sheet);
                outputLines.Add("set topleftcell=" + cell);
                outputLines.Add(g[336]);
                outputLines.Add(g[337]);
                // The generated output lines are stored only when the template's AeJB0q1x is
                // empty. This changes the caller's template object itself.
                if (template.AeJB0q1x.Count == 0)
                {
                    template.AeJB0q1x = outputLines;
                }
            }
            //
            AejzyJ = rule.Name;
            // Aek3xQ9w is true for this path, unlike AeJzzy.
            Aek3xQ9w = true;
            //
            await Ae2jBjj.AeQG8w9g(cts);
            // On cancellation, the g[48] text is stored in Aev2wqW and the rule is returned.
            if (cts.IsCancellationRequested) { rule.Aev2wqW = g[48]; return rule; }
            //
            List<string> functionLines = new List<string>();
            //
            if (text.StartsWith('ᴁ'))
            {
                // Text starting with 'ᴁ' is passed to Ae8xvX without template lines. The rule is
                // then returned with only Name set, and nothing further is run or checked.
                functionLines = await Ae8xvX(text, null, cts);
                return rule;
            }
            else
            {
                // Text not starting with 'ᴁ' goes through Ae8xvX together with the template's
                // function lines.
                functionLines = await Ae8xvX(text, template.Function, cts);
            }
            if (cts.IsCancellationRequested) { rule.Aev2wqW = g[48]; return rule; }
            //
            string error = null;
            // A single line starting with '!' is treated as an error message rather than as code
            // to run. The list is emptied, so the returned rule has no function lines.
            if (functionLines != null && functionLines.Count == 1 && functionLines[0] != null && functionLines[0].StartsWith('!'))
            {
                error = functionLines[0];
                functionLines.Clear();
            }
            else
            {
                // AekjY2x is set to g[318] before the generated lines are run through Ae1qQqx.
                AeJWBz.Clear();
                AeJ1wb5v();
                AekjY2x = g[318];
                error = await Ae1qQqx(functionLines, false, cts);
                // On cancellation, Aeq9bQ1g is awaited before returning, just as on the normal
                // exit paths.
                if (cts.IsCancellationRequested) { await Aeq9bQ1g(cts); rule.Aev2wqW = g[48]; return rule; }
            }
            //
            if (!string.IsNullOrEmpty(error) || !Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                // This point is reached on an error, or when Aekxz5w has no "ᴁ Current Table"
                // entry. The rule is given the function lines plus the template's blocks by
                // reference, so the lists are shared with the template.
                AeJ1wb5v();
                rule.Function = functionLines;
                rule.Aev8g2qB = template.Aev8g2qB;
                rule.AevqZ0g = template.AevqZ0g;
                rule.Filter = template.Filter;
                rule.Sort = template.Sort;
                rule.Top = template.Top;
                rule.AeJ0w7jw = template.AeJ0w7jw;
                rule.AeJB0q1x = template.AeJB0q1x;
                rule.Aev2wqW = error;
                await Aeq9bQ1g(cts);
                return rule;
            }
            // AeVyv replaces the rule object. Its Aev2wqW then decides whether the output block
            // runs.
            rule = await AeVyv(target, template, functionLines, cts);
            if (cts.IsCancellationRequested) { rule.Aev2wqW = g[48]; return rule; }
            //
            error = rule.Aev2wqW;
            // The AeJB0q1x block runs only when AeVyv reported no error and the "ᴁ Current Table"
            // entry still exists.
            if (string.IsNullOrEmpty(error) && Aekxz5w.ContainsKey("ᴁ Current Table"))
            {
                try
                {
                    AekjY2x = g[318];
                    error = await Ae1qQqx(rule.AeJB0q1x, false, cts);
                }
                catch (Exception ex)
                {
                    // An exception from the output block is caught and recorded in the rule as an
                    // "!Exception" string, joined with AeKb0q6z.
                    error = "!Exception " + g[518] + aeCore.AeKb0q6z + (ex == null ? (string)null : ex.Message);
                }
                // Aev2wqW is overwritten here, so a null error clears it.
                rule.Aev2wqW = error;
            }
            //
            await Aeq9bQ1g(cts);
            //
            return rule;
        }
        //
        internal AevQZ9q AejB2jv { get; set; }
        internal string AejBj4k { get; set; }
        /// <summary>
        /// AejB2jv is set to the template object itself, not a copy. Setting Name and Function
        /// below therefore also changes the caller's template, and the returned rule is that same
        /// object.
        /// </summary>
        internal async Task<AevQZ9q> AeVyv(string target, AevQZ9q template , List<string> functionLines, System.Threading.CancellationTokenSource cts)
        {
            //
            if (cts.IsCancellationRequested) { return template; }
            //
            AejB2jv = template;
            AejB2jv.Name = target;
            AejB2jv.Function = functionLines;
            // Aeq3qG4g and Ae6q8y7j6z only run when Ae0v6k1jG equals Ae0x0qzx. Otherwise the
            // template is returned with only Name and Function updated.
            if (aeCore.Aevz9y3g.Ae0v6k1jG == aeCore.Ae0x0qzx)
            {
                await Aeq3qG4g(cts);
                //
                string text = g[519];
                await Ae6q8y7j6z(text, null, 700, 800, cts);
                // On cancellation the template is returned; it is the same object that AejB2jv
                // refers to.
                if (cts.IsCancellationRequested) { return template; }
            }
            return AejB2jv;
        }
        //
        internal void AejYWb(aeTable source, aeTable target)
        {
            // The target is emptied first, so it ends up with exactly the source's columns, in the
            // source's order.
            target.Clear();
            int columnCount = source.AeJBQ6w.Count;
            for (int i = 0; i < columnCount; i ++)
            {
                // AeXQ1wk selects the column kind: 1 copies a string array, 2 a nullable double
                // array and 3 a nullable date array. Each is cloned, so later writes to the source
                // arrays do not change the target.
                if (source.AeXQ1wk(i) == 1)
                {
                    string[] strings = (string[])source.Ae5xQ2g9q(i).Clone();
                    target.addColumn(strings, source.AekqkZ(i));
                }
                else if (source.AeXQ1wk(i) == 2)
                {
                    Nullable<double>[] numbers = (Nullable<double>[])source.AeJ0v8jQ(i).Clone();
                    target.addColumn(numbers, source.AekqkZ(i));
                }
                else if (source.AeXQ1wk(i) == 3)
                {
                    Nullable<DateTime>[] dates = (Nullable<DateTime>[])source.AexQw1b(i).Clone();
                    target.addColumn(dates, source.AekqkZ(i));
                }
                else
                {
                    // Any other kind code adds a column through Ae2xZ3wW with only its AekqkZ
                    // value, and copies no data.
                    target.Ae2xZ3wW(source.AekqkZ(i));
                }
            }
        }
    }
}
