/*
 * Builds the ordered list of text lines in StepLines from the SearchAnalytics component's current
 * field values. BuildScriptLinesAsync first waits on aeCore.Ae6k6q7zK when aeCore.Ae8xbQZ is
 * false. It then appends lines section by section, and each section is gated by whether a field
 * has text or differs from Aev3zYx or AeK1kJb. The helpers Aejjj and AeY8wg each return a list,
 * taken either from a stored collection or from an object's GetDataList, and the builder writes
 * one line per entry. The method stops with false when neither field of a required pair has a
 * value, so the fixed order of sections decides how far StepLines gets.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace PririTia.alleLix
{
    public partial class SearchAnalytics : ComponentBase
    {
        /// <summary>
        /// Rebuilds StepLines and returns true once every section has been appended. It returns
        /// false as soon as a required value is missing, and StepLines then holds only the lines
        /// added up to that point. Each line is an entry looked up by index in aeCore.g, often
        /// followed by a field value.
        /// </summary>
        private async Task<bool> BuildScriptLinesAsync()
        {
            // Waits on aeCore.Ae6k6q7zK only while aeCore.Ae8xbQZ is false, so the lines below are
            // built after that await completes; both helper methods open with the same guard.
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            // Creates a fresh list on every call, so lines from an earlier build never carry over.
            StepLines = new List<string>();
            // A set Notes gives two lines that both end with its text, so Notes "abc" adds two
            // entries each suffixed with "abc". An empty or null Notes adds one fixed entry
            // instead.
            if (!string.IsNullOrEmpty(Notes))
            {
                StepLines.Add(aeCore.g[6194] + Notes);
                StepLines.Add(aeCore.g[4872] + Notes);
            }
            else
            {
                StepLines.Add(aeCore.g[6195]);
            }
            // AccountValue takes priority over AccountName and also adds an extra leading line.
            // When both are empty, StatusText receives an entry and the build stops with false.
            if (!string.IsNullOrEmpty(AccountValue))
            {
                StepLines.Add(aeCore.g[2823]);
                StepLines.Add(aeCore.g[2824] + AccountValue);
            }
            else if (!string.IsNullOrEmpty(AccountName))
            {
                StepLines.Add(aeCore.g[2824] + AccountName);
            }
            else
            {
                StatusText = aeCore.g[4855];
                return false;
            }
            // Aej4qJW is trimmed before the test, so "  x  " yields the suffix "x".
            // Whitespace-only text counts as empty, and so does null, because of the
            // null-conditional. AeVQJ is then used untrimmed. With neither value present, the
            // method returns false without touching StatusText.
            if (!string.IsNullOrEmpty(Aej4qJW?.Trim()))
            {
                StepLines.Add(aeCore.g[5069]);
                StepLines.Add(aeCore.g[5070] + Aej4qJW?.Trim());
            }
            else if (AeVQJ != null)
            {
                StepLines.Add(aeCore.g[5070] + AeVQJ);
            }
            else
            {
                return false;
            }
            // This block runs only when AeKXG differs from entry 5787. The Ae6j7k2xb block further
            // down runs only when AeKXG equals that entry, so at most one of the two contributes
            // lines.
            if (AeKXG != aeCore.g[5787])
            {
                // Guards are tested top to bottom and the first match wins. The first seven cases
                // also append entry 6197 when Ae9g2zk equals entry 6176. The last three cases
                // append AeJkbG after their prefix. A value that matches no case adds nothing.
                switch (AeKXG)
                {
                    case var _ when AeKXG == aeCore.g[6166]:
                        StepLines.Add(aeCore.g[6196]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[6167]:
                        StepLines.Add(aeCore.g[6198]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[6168]:
                        StepLines.Add(aeCore.g[6199]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[6169]:
                        StepLines.Add(aeCore.g[6200]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[6170]:
                        StepLines.Add(aeCore.g[6201]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[6171]:
                        StepLines.Add(aeCore.g[6202]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[420]:
                        StepLines.Add(aeCore.g[6203]);
                        if (Ae9g2zk == aeCore.g[6176])
                        {
                            StepLines.Add(aeCore.g[6197]);
                        }
                        break;

                    case var _ when AeKXG == aeCore.g[4334]:
                        StepLines.Add(aeCore.g[6204]);
                        break;

                    case var _ when AeKXG == aeCore.g[1845]:
                        StepLines.Add(aeCore.g[6205]);
                        break;

                    case var _ when AeKXG == aeCore.g[6172]:
                        StepLines.Add(aeCore.g[6206]);
                        break;

                    case var _ when AeKXG == aeCore.g[6173]:
                        StepLines.Add(aeCore.g[6207] + AeJkbG);
                        break;

                    case var _ when AeKXG == aeCore.g[6174]:
                        StepLines.Add(aeCore.g[6208] + AeJkbG);
                        break;

                    case var _ when AeKXG == aeCore.g[6175]:
                        StepLines.Add(aeCore.g[6209] + AeJkbG);
                        break;

                    default:
                        break;
                }
                // Makes an independent second choice that adds at most one line for Ae3qK9gZ, and
                // none when it matches no case.
                switch (Ae3qK9gZ)
                {
                    case var _ when Ae3qK9gZ == aeCore.g[5150]:
                        StepLines.Add(aeCore.g[6210]);
                        break;

                    case var _ when Ae3qK9gZ == aeCore.g[6177]:
                        StepLines.Add(aeCore.g[6211]);
                        break;

                    case var _ when Ae3qK9gZ == aeCore.g[2265]:
                        StepLines.Add(aeCore.g[6212]);
                        break;

                    default:
                        break;
                }
            }
            // Writes one line per item key. A key equal to entry 4324 also sets AeqY7yB, which
            // this method never clears, so the flag stays true on later builds.
            foreach (Item item in await Aejjj())
            {
                StepLines.Add(aeCore.g[5933] + item.Key);
                if (item.Key == aeCore.g[4324])
                {
                    AeqY7yB = true;
                }
            }
            // Uses the same prefixing for the items from AeK5xV, but sets no flag.
            foreach (Item item in await AeK5xV())
            {
                StepLines.Add(aeCore.g[3091] + item.Key);
            }
            // Each of these pairs writes a value line and its companion only when the value
            // differs from Aev3zYx. The second test also excludes AeK1kJb.
            if (Ae4k2jk != Aev3zYx)
            {
                StepLines.Add(aeCore.g[5080] + Ae4k2jk);
                StepLines.Add(aeCore.g[6213] + AeQ5vJQ);
            }
            if (Ae2k5gK != Aev3zYx && Ae2k5gK != AeK1kJb)
            {
                StepLines.Add(aeCore.g[5073] + Ae2k5gK);
                StepLines.Add(aeCore.g[6214] + AeqB4w4k);
            }
            // Free text in AeqJZV takes priority and adds a marker line first. Otherwise Ae6j6y6w
            // is written only if it is one of the keys of Connector.CountryNames, and the line
            // carries the matching key, which equals Ae6j6y6w.
            if (!string.IsNullOrEmpty(AeqJZV))
            {
                StepLines.Add(aeCore.g[6215]);
                StepLines.Add(aeCore.g[5081] + AeqJZV);
            }
            else if (Ae6j6y6w != Aev3zYx)
            {
                foreach (string key in Connector.CountryNames.Keys)
                {
                    if (key == Ae6j6y6w)
                    {
                        StepLines.Add(aeCore.g[5081] + key);
                        break;
                    }
                }
            }
            // Follows the same text-first pattern: typed text adds a marker plus its value.
            // Otherwise the selected value is used if it is neither Aev3zYx nor AeK1kJb.
            if (!string.IsNullOrEmpty(Aeqjzb))
            {
                StepLines.Add(aeCore.g[6216]);
                StepLines.Add(aeCore.g[6217] + Aeqjzb);
            }
            else if (Aej4y3g != Aev3zYx && Aej4y3g != AeK1kJb)
            {
                StepLines.Add(aeCore.g[6217] + Aej4y3g);
            }
            if (!string.IsNullOrEmpty(AeQb5w7v))
            {
                StepLines.Add(aeCore.g[6218]);
                StepLines.Add(aeCore.g[6219] + AeQb5w7v);
            }
            else if (Ae8kGV != Aev3zYx && Ae8kGV != AeK1kJb)
            {
                StepLines.Add(aeCore.g[6219] + Ae8kGV);
            }
            // Works like the country choice above, but checks against the keys of
            // Connector.SearchAppearanceNames.
            if (!string.IsNullOrEmpty(AeWj5x))
            {
                StepLines.Add(aeCore.g[6220]);
                StepLines.Add(aeCore.g[6221] + AeWj5x);
            }
            else if (Aeq0xX != Aev3zYx)
            {
                foreach (string key in Connector.SearchAppearanceNames.Keys)
                {
                    if (key == Aeq0xX)
                    {
                        StepLines.Add(aeCore.g[6221] + key);
                        break;
                    }
                }
            }
            // The comparison section opens only when Ae9j6j1jb equals entry 6181. The two value
            // lines near its top are always written inside it.
            if (Ae9j6j1jb == aeCore.g[6181])
            {
                if (AeVBZ)
                {
                    StepLines.Add(aeCore.g[6222]);
                }
                if (Ae3jYz)
                {
                    StepLines.Add(aeCore.g[6223]);
                }
                // Set by any comparison filter below that produces a line, and it decides whether
                // closing entry 6238 is appended. AeVBZ, Ae3jYz and the two unconditional lines do
                // not set it.
                bool hasComparison = false;
                // Ae2xY3y and Ae5x9y8w are appended here unconditionally, even when they are
                // empty.
                StepLines.Add(aeCore.g[6224] + Ae2xY3y);
                StepLines.Add(aeCore.g[6225] + Ae5x9y8w);
                if (Ae5xKb != Aev3zYx)
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6226] + Ae5xKb);
                    StepLines.Add(aeCore.g[6227] + Ae4qxvx);
                }
                if (Ae0k2j3v != Aev3zYx && Ae0k2j3v != AeK1kJb)
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6228] + Ae0k2j3v);
                    StepLines.Add(aeCore.g[6229] + Ae1qV8j1j);
                }
                if (!string.IsNullOrEmpty(AeQZ3v5x))
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6230]);
                    StepLines.Add(aeCore.g[6231] + AeQZ3v5x);
                }
                else if (AeJqZ != Aev3zYx)
                {
                    // hasComparison is set only on a real key match, so an AeJqZ value that
                    // matches no key leaves it false and writes nothing.
                    foreach (string key in Connector.CountryNames.Keys)
                    {
                        if (key == AeJqZ)
                        {
                            hasComparison = true;
                            StepLines.Add(aeCore.g[6231] + key);
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(Ae3qZ2v8k))
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6232]);
                    StepLines.Add(aeCore.g[6233] + Ae3qZ2v8k);
                }
                else if (AeJ7q1q != Aev3zYx && AeJ7q1q != AeK1kJb)
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6233] + AeJ7q1q);
                }
                if (!string.IsNullOrEmpty(AeQ6vj6x))
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6234]);
                    StepLines.Add(aeCore.g[6235] + AeQ6vj6x);
                }
                else if (Ae0kJb != Aev3zYx && Ae0kJb != AeK1kJb)
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6235] + Ae0kJb);
                }
                // This is the last comparison filter. A selected AeQZ9w counts only if it is a key
                // of Connector.SearchAppearanceNames.
                if (!string.IsNullOrEmpty(AeyqQ))
                {
                    hasComparison = true;
                    StepLines.Add(aeCore.g[6236]);
                    StepLines.Add(aeCore.g[6237] + AeyqQ);
                }
                else if (AeQZ9w != Aev3zYx)
                {
                    foreach (string key in Connector.SearchAppearanceNames.Keys)
                    {
                        if (key == AeQZ9w)
                        {
                            hasComparison = true;
                            StepLines.Add(aeCore.g[6237] + key);
                            break;
                        }
                    }
                }
                if (hasComparison)
                {
                    StepLines.Add(aeCore.g[6238]);
                }
            }
            // Reads AeqY7yB as set during the key loop above, or as left over from an earlier
            // call.
            if (AeqY7yB)
            {
                StepLines.Add(aeCore.g[6239]);
            }
            if (Ae3gWZ)
            {
                StepLines.Add(aeCore.g[6240]);
            }
            // Mode 0 writes a single line from Ae3kGQ and skips all three optional groups. Any
            // other mode ignores Ae3kGQ.
            if (TimePeriodMode == 0)
            {
                StepLines.Add(aeCore.g[3094] + Ae3kGQ);
            }
            else
            {
                // Each group is gated by its own flag. Inside a group, the switch picks how the
                // value is written: a date formatted as four-digit year, two-digit month and
                // two-digit day joined by hyphens, a string with every occurrence of entry 6185
                // replaced by entry 325, or a value written as is.
                if (AeW9v1v)
                {
                    switch (AeJB6x1x)
                    {
                        case var _ when AeJB6x1x == aeCore.g[949]:
                            StepLines.Add(aeCore.g[4895] + AegQK.ToString("yyyy-MM-dd"));
                            break;

                        case var _ when AeJB6x1x == aeCore.g[950]:
                            StepLines.Add(aeCore.g[4896] + AekQG.Replace(aeCore.g[6185], aeCore.g[325]));
                            break;

                        case var _ when AeJB6x1x == aeCore.g[951]:
                            StepLines.Add(aeCore.g[4897] + AeQzv2q);
                            break;

                        default:
                            break;
                    }
                }
                // Writes both Aey3q0z and Ae8xK4q whenever AeV5vw is set.
                if (AeV5vw)
                {
                    StepLines.Add(aeCore.g[4898] + Aey3q0z);
                    StepLines.Add(aeCore.g[4899] + Ae8xK4q);
                }
                // Mirrors the first group, but uses its own selector AeXzGW and its own values.
                if (Ae2qq8qy)
                {
                    switch (AeXzGW)
                    {
                        case var _ when AeXzGW == aeCore.g[954]:
                            StepLines.Add(aeCore.g[4900] + AeQqWx.ToString("yyyy-MM-dd"));
                            break;

                        case var _ when AeXzGW == aeCore.g[955]:
                            StepLines.Add(aeCore.g[4901] + Aev6bg.Replace(aeCore.g[6185], aeCore.g[325]));
                            break;

                        case var _ when AeXzGW == aeCore.g[956]:
                            StepLines.Add(aeCore.g[4902] + AeqX7kG);
                            break;

                        default:
                            break;
                    }
                }
            }
            // Runs only when the first filter block was skipped and Ae6j7k2xb differs from entry
            // 5150.
            if (AeKXG == aeCore.g[5787] && Ae6j7k2xb != aeCore.g[5150])
            {
                switch (Ae6j7k2xb)
                {
                    case var _ when Ae6j7k2xb == aeCore.g[2889]:
                        StepLines.Add(aeCore.g[5989]);
                        break;

                    case var _ when Ae6j7k2xb == aeCore.g[2890]:
                        StepLines.Add(aeCore.g[5990]);
                        break;

                    case var _ when Ae6j7k2xb == aeCore.g[6186]:
                        StepLines.Add(aeCore.g[6241]);
                        break;

                    // This case adds up to two bound lines. Each bound is a formatted date when
                    // its selector equals entry 666, a raw value when it equals entry 206, and
                    // nothing otherwise.
                    case var _ when Ae6j7k2xb == aeCore.g[5980]:
                        StepLines.Add(aeCore.g[5991]);
                        if (AeqXXV == aeCore.g[666])
                        {
                            StepLines.Add(aeCore.g[5992] + Aejg8x.ToString("yyyy-MM-dd"));
                        }
                        else if (AeqXXV == aeCore.g[206])
                        {
                            StepLines.Add(aeCore.g[5993] + AeXy5v);
                        }
                        if (AeQbBJ == aeCore.g[666])
                        {
                            StepLines.Add(aeCore.g[5994] + Ae1kkV.ToString("yyyy-MM-dd"));
                        }
                        else if (AeQbBJ == aeCore.g[206])
                        {
                            StepLines.Add(aeCore.g[5995] + Ae4vj1b);
                        }
                        break;

                    default:
                        break;
                }
                // These two flags sit inside the guarded block, so they add nothing when the guard
                // above fails.
                if (AeBKg)
                {
                    StepLines.Add(aeCore.g[5996]);
                }
                if (Aexxx)
                {
                    StepLines.Add(aeCore.g[5997]);
                }
            }
            if (!string.IsNullOrEmpty(Ae4qbWg))
            {
                StepLines.Add(aeCore.g[6242] + Ae4qbWg);
            }
            // Writes one line per value from AeY8wg, in the order the list holds them.
            foreach (string value in await AeY8wg())
            {
                StepLines.Add(aeCore.g[5936] + value);
            }
            // Exactly one of these two lines is always written: the fixed entry when Aej7k1xW
            // equals entry 5998, otherwise a line carrying AeJZWz.
            if (Aej7k1xW == aeCore.g[5998])
            {
                StepLines.Add(aeCore.g[6243]);
            }
            else
            {
                StepLines.Add(aeCore.g[6244] + AeJZWz);
            }
            // Writes three lines together, but only when AeJBX3k equals entry 597.
            if (AeJBX3k == aeCore.g[597])
            {
                StepLines.Add(aeCore.g[6245]);
                StepLines.Add(aeCore.g[6246] + Ae1qXvK);
                StepLines.Add(aeCore.g[6247] + Ae0jzwj);
            }
            if (Aeq5vZY == aeCore.g[666])
            {
                StepLines.Add(aeCore.g[6248]);
            }
            if (AeJJjY == aeCore.g[6191])
            {
                StepLines.Add(aeCore.g[6249]);
            }
            if (Aeq5vzW == aeCore.g[4290])
            {
                StepLines.Add(aeCore.g[6250]);
            }
            // Appends a closing entry on every successful build, after all other sections.
            StepLines.Add(aeCore.g[6251]);
            return true;
        }

        /// <summary>
        /// Returns a new list that is a copy of AeQx3q1y by default. When AeQZw4q is set, its
        /// GetDataList result replaces that copy entirely, and a null result gives an empty list
        /// instead of falling back to AeQx3q1y.
        /// </summary>
        private async Task<List<Item>> Aejjj()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            // ToList creates a new list, so adding to or removing from the returned list leaves
            // AeQx3q1y unchanged.
            var items = AeQx3q1y.ToList();
            if (AeQZw4q != null)
            {
                var dataList = AeQZw4q.GetDataList();
                if (dataList == null)
                {
                    items = new List<Item>();
                }
                else
                {
                    items = dataList.ToList();
                }
            }
            return items;
        }

        /// <summary>
        /// Makes the same selection as Aejjj, but for strings. It returns AeJzXY by default, the
        /// GetDataList result of Ae0qyxq when that is set, and an empty list when that result is
        /// null.
        /// </summary>
        private async Task<List<string>> AeY8wg()
        {
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }
            // ToList gives a new list on each call, so the caller can change it without altering
            // AeJzXY.
            var values = AeJzXY.ToList();
            if (Ae0qyxq != null)
            {
                var dataList = Ae0qyxq.GetDataList();
                if (dataList == null)
                {
                    values = new List<string>();
                }
                else
                {
                    values = dataList.ToList();
                }
            }
            return values;
        }
    }
}
