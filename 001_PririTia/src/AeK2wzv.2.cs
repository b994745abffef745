/*
 * Turns optional strings into members of nine enums and runs lists of string lists, taken from
 * entries in AeJ4byK, through Ae6qq6kK. Each static parser returns the enum's first member,
 * Ae6v7gzG, when the input is null, empty or unmatched. Aeq0xQ8x selects a key and keeps a cloned
 * copy of that key's lists in AeJ7wgb, which Ae5yGQ and AeJJV later run. The evaluation methods
 * await AeJ4byK.AeWz8z, then read names from AeJ4byK.Ae7jZ5kq. Each evaluation stops at the first
 * non-empty result, and cancellation with no result is reported as raldaDex.g[48].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;

namespace PririTia
{
    #region - Intelligence

    public partial class AeK2wzv : INotifyPropertyChanged
    {
        /// <summary>
        /// Every enum in this class starts with Ae6v7gzG as value 0, the fallback that its parser
        /// returns for null, empty or unmatched input.
        /// </summary>
        public enum Aej5v1v4g
        {
            Ae6v7gzG,
            Ae3vjyw,
            Aex9vzB,
            Ae3k8qgZ,
            AekvJQ,
            AekvJX,
            Aejybz,
            AeQyg7b,
            AexVZ1g,
            Ae6j3xK5y,
            Ae0j5y3vg,
            AeJ8gwv,
            AeJ5gww,
            Aex1wk4k,
            Ae9jvK2b,
            Aej3gGX,
            Aex4jJ9k,
            Aex0jj3v,
            Ae0jv1kY,
            AeQ1vGy,
            Ae3qg5gq,
            Ae2jq4bb,
            Ae9jQ7by,
            AeQG5gJ,
            AeqqkJ,
            Aejg0g2z,
            AejqBw,
            AeQg0gZ,
            AeQjwx
        }

        /// <summary>
        /// Ae3vjyw and Aex1wk4k also appear in Aej5v1v4g and Ae2x6z1zz, and all three parsers match
        /// them from the same entries, raldaDex.g[370] and raldaDex.g[382].
        /// </summary>
        public enum Ae4jVvW
        {
            Ae6v7gzG,
            Ae3vjyw,
            Aex1wk4k,
            AeXJ2j7q,
            Ae5qJ5w5q,
            Ae5k1q0gX,
            Ae0qY0g1y
        }

        public enum Ae2x6z1zz
        {
            Ae6v7gzG,
            Ae3vjyw,
            Aex1wk4k,
            AeV4jyb,
            AevB9q2q,
            AeJ2x9k1b,
            AeJV2kk,
            Ae0j6yB5q,
            Ae8k1g7z3k
        }

        /// <summary>
        /// Parsed by AeJz5zZ using prefix matching, not exact equality.
        /// </summary>
        public enum AeJvxq
        {
            Ae6v7gzG,
            Aek4q6gw,
            AeXVjz,
            Ae4k6q4gy,
            Ae1xVQw,
            AeJ2ggK,
            Ae2xv4qy,
            AekQ3wW,
            Ae1xVZ2w,
            AeK0qWY
        }

        public enum AeKJ1gX
        {
            Ae6v7gzG,
            AebQ9v5z,
            Aevgqw,
            AekgZ5x,
            Ae0v3bQB,
            AeK8gJq,
            Aevg6jz
        }

        public enum Aej9jXJ
        {
            Ae6v7gzG,
            AeVbjV,
            Aekjzy,
            AeK2vXw,
            Aexvj7q,
            AeK5qgg,
            AexVj9j,
            AeK3vx7g,
            AeKVJ4v,
            AeXv6q5z,
            AekQgj,
            Ae4xV9q5j,
            AekVjB
        }

        /// <summary>
        /// Five members here share names with AeKGgy members but have other numeric values
        /// (Ae3kGz1j is 11 here and 9 there), so convert between the two enums by name and never by
        /// casting the number.
        /// </summary>
        public enum Ae8j9yzy
        {
            Ae6v7gzG,
            AeVbq2k,
            AejgW0y,
            Ae5xjjZ,
            Ae5vgzX,
            Ae4xjjJ,
            Aex3vQQ,
            Ae3bQKG,
            Ae2k3g7zB,
            AeK3vXB,
            Ae5bQbZ,
            Ae3kGz1j,
            AeVBqJ,
            AeJg4w1b,
            AeXVZ7y,
            Aevj7wK,
            AeBQv0v,
            AeBqV2b,
            Aekg7qz,
            Ae5kg1zg,
            Aekvjj,
            Ae0vJ1w5q
        }

        public enum AeKGgy
        {
            Ae6v7gzG,
            AeBQ1k9w,
            AeKVx7y,
            Ae8x4v4qG,
            AeKv5xZ,
            AeV0jYY,
            Aek3q4wg,
            AevJ2yG,
            AeKQg7q,
            Ae3kGz1j,
            AeVBqJ,
            Aekg7qz,
            Ae5kg1zg,
            Ae5bQbZ,
            Aek1v6jz
        }

        public enum Ae4qzQb
        {
            Ae6v7gzG,
            AekGqq,
            Ae5vbQv,
            Aev0g2zj,
            Ae3vBjb,
            Ae6kVj8k,
            AeV4jwv,
            AeK1vxv,
            AeVB1jg
        }

        /// <summary>
        /// Checks entries raldaDex.g[370] to [397] in order, each with case-sensitive ordinal
        /// equality, and the first match wins; entry 369 + n gives member n, so for example entry
        /// 382 yields Aex1wk4k, value 13.
        /// </summary>
        public static Aej5v1v4g AeJZz6v(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Aej5v1v4g.Ae6v7gzG;
            if (value == raldaDex.g[370]) return Aej5v1v4g.Ae3vjyw;
            if (value == raldaDex.g[371]) return Aej5v1v4g.Aex9vzB;
            if (value == raldaDex.g[372]) return Aej5v1v4g.Ae3k8qgZ;
            if (value == raldaDex.g[373]) return Aej5v1v4g.AekvJQ;
            if (value == raldaDex.g[374]) return Aej5v1v4g.AekvJX;
            if (value == raldaDex.g[375]) return Aej5v1v4g.Aejybz;
            if (value == raldaDex.g[376]) return Aej5v1v4g.AeQyg7b;
            if (value == raldaDex.g[377]) return Aej5v1v4g.AexVZ1g;
            if (value == raldaDex.g[378]) return Aej5v1v4g.Ae6j3xK5y;
            if (value == raldaDex.g[379]) return Aej5v1v4g.Ae0j5y3vg;
            if (value == raldaDex.g[380]) return Aej5v1v4g.AeJ8gwv;
            if (value == raldaDex.g[381]) return Aej5v1v4g.AeJ5gww;
            if (value == raldaDex.g[382]) return Aej5v1v4g.Aex1wk4k;
            if (value == raldaDex.g[383]) return Aej5v1v4g.Ae9jvK2b;
            if (value == raldaDex.g[384]) return Aej5v1v4g.Aej3gGX;
            if (value == raldaDex.g[385]) return Aej5v1v4g.Aex4jJ9k;
            if (value == raldaDex.g[386]) return Aej5v1v4g.Aex0jj3v;
            if (value == raldaDex.g[387]) return Aej5v1v4g.Ae0jv1kY;
            if (value == raldaDex.g[388]) return Aej5v1v4g.AeQ1vGy;
            if (value == raldaDex.g[389]) return Aej5v1v4g.Ae3qg5gq;
            if (value == raldaDex.g[390]) return Aej5v1v4g.Ae2jq4bb;
            if (value == raldaDex.g[391]) return Aej5v1v4g.Ae9jQ7by;
            if (value == raldaDex.g[392]) return Aej5v1v4g.AeQG5gJ;
            if (value == raldaDex.g[393]) return Aej5v1v4g.AeqqkJ;
            if (value == raldaDex.g[394]) return Aej5v1v4g.Aejg0g2z;
            if (value == raldaDex.g[395]) return Aej5v1v4g.AejqBw;
            if (value == raldaDex.g[396]) return Aej5v1v4g.AeQg0gZ;
            if (value == raldaDex.g[397]) return Aej5v1v4g.AeQjwx;
            return Aej5v1v4g.Ae6v7gzG;
        }

        /// <summary>
        /// Reuses entries 370 and 382 from AeJZz6v, so the same input gives Ae3vjyw or Aex1wk4k in
        /// both enums; the remaining members come from entries 398 to 401.
        /// </summary>
        public static Ae4jVvW AeJz3zk(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Ae4jVvW.Ae6v7gzG;
            if (value == raldaDex.g[370]) return Ae4jVvW.Ae3vjyw;
            if (value == raldaDex.g[382]) return Ae4jVvW.Aex1wk4k;
            if (value == raldaDex.g[398]) return Ae4jVvW.AeXJ2j7q;
            if (value == raldaDex.g[399]) return Ae4jVvW.Ae5qJ5w5q;
            if (value == raldaDex.g[400]) return Ae4jVvW.Ae5k1q0gX;
            if (value == raldaDex.g[401]) return Ae4jVvW.Ae0qY0g1y;
            return Ae4jVvW.Ae6v7gzG;
        }

        /// <summary>
        /// Matches the same two shared entries as AeJz3zk, then entries 402 to 407; unmatched text
        /// gives Ae6v7gzG.
        /// </summary>
        public static Ae2x6z1zz AeJXB8z(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Ae2x6z1zz.Ae6v7gzG;
            if (value == raldaDex.g[370]) return Ae2x6z1zz.Ae3vjyw;
            if (value == raldaDex.g[382]) return Ae2x6z1zz.Aex1wk4k;
            if (value == raldaDex.g[402]) return Ae2x6z1zz.AeV4jyb;
            if (value == raldaDex.g[403]) return Ae2x6z1zz.AevB9q2q;
            if (value == raldaDex.g[404]) return Ae2x6z1zz.AeJ2x9k1b;
            if (value == raldaDex.g[405]) return Ae2x6z1zz.AeJV2kk;
            if (value == raldaDex.g[406]) return Ae2x6z1zz.Ae0j6yB5q;
            if (value == raldaDex.g[407]) return Ae2x6z1zz.Ae8k1g7z3k;
            return Ae2x6z1zz.Ae6v7gzG;
        }

        /// <summary>
        /// Uses ordinal StartsWith, so checking order matters: when an input starts with more than
        /// one of entries 408 to 416, the earliest listed entry decides the result.
        /// </summary>
        public static AeJvxq AeJz5zZ(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return AeJvxq.Ae6v7gzG;
            if (value.StartsWith(raldaDex.g[408], StringComparison.Ordinal)) return AeJvxq.Aek4q6gw;
            if (value.StartsWith(raldaDex.g[409], StringComparison.Ordinal)) return AeJvxq.AeXVjz;
            if (value.StartsWith(raldaDex.g[410], StringComparison.Ordinal)) return AeJvxq.Ae4k6q4gy;
            if (value.StartsWith(raldaDex.g[411], StringComparison.Ordinal)) return AeJvxq.Ae1xVQw;
            if (value.StartsWith(raldaDex.g[412], StringComparison.Ordinal)) return AeJvxq.AeJ2ggK;
            if (value.StartsWith(raldaDex.g[413], StringComparison.Ordinal)) return AeJvxq.Ae2xv4qy;
            if (value.StartsWith(raldaDex.g[414], StringComparison.Ordinal)) return AeJvxq.AekQ3wW;
            if (value.StartsWith(raldaDex.g[415], StringComparison.Ordinal)) return AeJvxq.Ae1xVZ2w;
            if (value.StartsWith(raldaDex.g[416], StringComparison.Ordinal)) return AeJvxq.AeK0qWY;
            return AeJvxq.Ae6v7gzG;
        }

        /// <summary>
        /// Prefix matching as in AeJz5zZ, over entries 417 to 422, with the first matching prefix
        /// winning.
        /// </summary>
        public static AeKJ1gX AexJ6vK(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return AeKJ1gX.Ae6v7gzG;
            if (value.StartsWith(raldaDex.g[417], StringComparison.Ordinal)) return AeKJ1gX.AebQ9v5z;
            if (value.StartsWith(raldaDex.g[418], StringComparison.Ordinal)) return AeKJ1gX.Aevgqw;
            if (value.StartsWith(raldaDex.g[419], StringComparison.Ordinal)) return AeKJ1gX.AekgZ5x;
            if (value.StartsWith(raldaDex.g[420], StringComparison.Ordinal)) return AeKJ1gX.Ae0v3bQB;
            if (value.StartsWith(raldaDex.g[421], StringComparison.Ordinal)) return AeKJ1gX.AeK8gJq;
            if (value.StartsWith(raldaDex.g[422], StringComparison.Ordinal)) return AeKJ1gX.Aevg6jz;
            return AeKJ1gX.Ae6v7gzG;
        }

        /// <summary>
        /// All checks use exact equality except the one on entry 427.
        /// </summary>
        public static Aej9jXJ AeqBqJ(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Aej9jXJ.Ae6v7gzG;
            if (value == raldaDex.g[423]) return Aej9jXJ.AeVbjV;
            if (value == raldaDex.g[424]) return Aej9jXJ.Aekjzy;
            if (value == raldaDex.g[425]) return Aej9jXJ.AeK2vXw;
            if (value == raldaDex.g[426]) return Aej9jXJ.Aexvj7q;
            // Only this check tests a prefix, and it runs before the checks on entries 428 to 434,
            // so an input that starts with entry 427 gives AeK5qgg even if it also equals a later
            // entry.
            if (value.StartsWith(raldaDex.g[427], StringComparison.Ordinal)) return Aej9jXJ.AeK5qgg;
            if (value == raldaDex.g[428]) return Aej9jXJ.AexVj9j;
            if (value == raldaDex.g[429]) return Aej9jXJ.AeK3vx7g;
            if (value == raldaDex.g[430]) return Aej9jXJ.AeKVJ4v;
            if (value == raldaDex.g[431]) return Aej9jXJ.AeXv6q5z;
            if (value == raldaDex.g[432]) return Aej9jXJ.AekQgj;
            if (value == raldaDex.g[433]) return Aej9jXJ.Ae4xV9q5j;
            if (value == raldaDex.g[434]) return Aej9jXJ.AekVjB;
            return Aej9jXJ.Ae6v7gzG;
        }

        /// <summary>
        /// Exact matches over entries 435 to 455, except the prefix test on entry 441.
        /// </summary>
        public static Ae8j9yzy Ae0jqY8v(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Ae8j9yzy.Ae6v7gzG;
            if (value == raldaDex.g[435]) return Ae8j9yzy.AeVbq2k;
            if (value == raldaDex.g[436]) return Ae8j9yzy.AejgW0y;
            if (value == raldaDex.g[437]) return Ae8j9yzy.Ae5xjjZ;
            if (value == raldaDex.g[438]) return Ae8j9yzy.Ae5vgzX;
            if (value == raldaDex.g[439]) return Ae8j9yzy.Ae4xjjJ;
            if (value == raldaDex.g[440]) return Ae8j9yzy.Aex3vQQ;
            // Only prefix check in this parser; any later exact match is never reached for inputs
            // that begin with entry 441.
            if (value.StartsWith(raldaDex.g[441], StringComparison.Ordinal)) return Ae8j9yzy.Ae3bQKG;
            if (value == raldaDex.g[442]) return Ae8j9yzy.Ae2k3g7zB;
            if (value == raldaDex.g[443]) return Ae8j9yzy.AeK3vXB;
            if (value == raldaDex.g[444]) return Ae8j9yzy.Ae5bQbZ;
            if (value == raldaDex.g[445]) return Ae8j9yzy.Ae3kGz1j;
            if (value == raldaDex.g[446]) return Ae8j9yzy.AeVBqJ;
            if (value == raldaDex.g[447]) return Ae8j9yzy.AeJg4w1b;
            if (value == raldaDex.g[448]) return Ae8j9yzy.AeXVZ7y;
            if (value == raldaDex.g[449]) return Ae8j9yzy.Aevj7wK;
            if (value == raldaDex.g[450]) return Ae8j9yzy.AeBQv0v;
            if (value == raldaDex.g[451]) return Ae8j9yzy.AeBqV2b;
            if (value == raldaDex.g[452]) return Ae8j9yzy.Aekg7qz;
            if (value == raldaDex.g[453]) return Ae8j9yzy.Ae5kg1zg;
            if (value == raldaDex.g[454]) return Ae8j9yzy.Aekvjj;
            if (value == raldaDex.g[455]) return Ae8j9yzy.Ae0vJ1w5q;
            return Ae8j9yzy.Ae6v7gzG;
        }

        /// <summary>
        /// Entries 445, 446, 452, 453 and 444 are the ones Ae0jqY8v uses for the same-named
        /// members, so one input parses to matching names in both enums.
        /// </summary>
        public static AeKGgy Ae7x3w7bk(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return AeKGgy.Ae6v7gzG;
            if (value == raldaDex.g[456]) return AeKGgy.AeBQ1k9w;
            if (value == raldaDex.g[457]) return AeKGgy.AeKVx7y;
            if (value == raldaDex.g[458]) return AeKGgy.Ae8x4v4qG;
            if (value == raldaDex.g[459]) return AeKGgy.AeKv5xZ;
            if (value == raldaDex.g[460]) return AeKGgy.AeV0jYY;
            if (value == raldaDex.g[461]) return AeKGgy.Aek3q4wg;
            // Prefix check placed before the exact checks that follow, so it takes priority over
            // them.
            if (value.StartsWith(raldaDex.g[462], StringComparison.Ordinal)) return AeKGgy.AevJ2yG;
            if (value == raldaDex.g[463]) return AeKGgy.AeKQg7q;
            if (value == raldaDex.g[445]) return AeKGgy.Ae3kGz1j;
            if (value == raldaDex.g[446]) return AeKGgy.AeVBqJ;
            if (value == raldaDex.g[452]) return AeKGgy.Aekg7qz;
            if (value == raldaDex.g[453]) return AeKGgy.Ae5kg1zg;
            if (value == raldaDex.g[444]) return AeKGgy.Ae5bQbZ;
            if (value == raldaDex.g[464]) return AeKGgy.Aek1v6jz;
            return AeKGgy.Ae6v7gzG;
        }

        /// <summary>
        /// Plain exact matching over entries 465 to 472.
        /// </summary>
        public static Ae4qzQb AeQQvK(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return Ae4qzQb.Ae6v7gzG;
            if (value == raldaDex.g[465]) return Ae4qzQb.AekGqq;
            if (value == raldaDex.g[466]) return Ae4qzQb.Ae5vbQv;
            if (value == raldaDex.g[467]) return Ae4qzQb.Aev0g2zj;
            if (value == raldaDex.g[468]) return Ae4qzQb.Ae3vBjb;
            if (value == raldaDex.g[469]) return Ae4qzQb.Ae6kVj8k;
            if (value == raldaDex.g[470]) return Ae4qzQb.AeV4jwv;
            if (value == raldaDex.g[471]) return Ae4qzQb.AeK1vxv;
            if (value == raldaDex.g[472]) return Ae4qzQb.AeVB1jg;
            return Ae4qzQb.Ae6v7gzG;
        }

        /// <summary>
        /// Selects the key held in AeJqZj and keeps AeJ7wgb up to date with that key's lists in
        /// AeJ4byK.Ae8j5z8gW; after every path, including the exception path, it calls AewQ1b and
        /// Aevq0b.
        /// </summary>
        internal void Aeq0xQ8x(string? Ae8k3bq2k)
        {
            try
            {
                if (!string.IsNullOrEmpty(Ae8k3bq2k) &&
                    AeJ4byK.Ae8j5z8gW.ContainsKey(Ae8k3bq2k))
                {
                    // A different key resets state; selecting the same key again only refreshes
                    // AeJ7wgb when its contents changed.
                    if (AeJqZj != Ae8k3bq2k)
                    {
                        // Reset to -1 for a new key; -1 is below any list count, so the bound
                        // check in AeJJV passes until something sets Ae7yxZ again.
                        Ae7yxZ = -1;
                        AeJqZj = Ae8k3bq2k;
                        // Stores what raldaDex.Clone returns. The change check below compares
                        // against this stored value.
                        AeJ7wgb = raldaDex.Clone(AeJ4byK.Ae8j5z8gW[Ae8k3bq2k]);
                    }
                    else
                    {
                        bool isNew = false;
                        // A fresh clone taken for comparison, which then becomes the stored copy
                        // if a change is found.
                        List<List<string>> currentFunctions = raldaDex.Clone(AeJ4byK.Ae8j5z8gW[Ae8k3bq2k]);
                        // A different number of outer lists counts as a change at once; for
                        // example, 3 stored and 4 current skips the element comparison.
                        if (currentFunctions.Count == AeJ7wgb.Count)
                        {
                            for (int i = 0; i < AeJ7wgb.Count; i++)
                            {
                                if (currentFunctions[i].Count == AeJ7wgb[i].Count)
                                {
                                    // String != compares values ordinally, so any edited, added or
                                    // removed element in a same-sized inner list counts as a
                                    // change.
                                    for (int ii = 0; ii < AeJ7wgb[i].Count; ii++)
                                    {
                                        if (currentFunctions[i][ii] != AeJ7wgb[i][ii])
                                        {
                                            isNew = true;
                                            // This break only leaves the inner loop; the isNew
                                            // check below ends the outer loop.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    isNew = true;
                                }

                                if (isNew)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            isNew = true;
                        }

                        if (isNew)
                        {
                            // Stores the clone already made, so the next comparison works against
                            // the latest contents.
                            AeJ7wgb = currentFunctions;
                        }
                    }
                }
                else
                {
                    // A null, empty or unknown key goes to Ae0j1zVB instead of selecting anything.
                    Ae0j1zVB();
                }
            }
            catch (Exception aE)
            {
                // Logs under entry 473, then takes the same path as a rejected key.
                raldaDex.AeqBxv(raldaDex.g[473], aE);
                Ae0j1zVB();
            }

            // Receives whatever AeJqZj holds at this point, which is the earlier key when the new
            // one was rejected, unless Ae0j1zVB changed it.
            AewQ1b(AeJqZj);
            Aevq0b();
        }

        #region - 3x - Evaluate

        /// <summary>
        /// Temporary Calculation
        /// </summary>
        internal async Task<string?> Ae8yGz(bool Ae2x3vbQ, CancellationTokenSource cts)
        {
            // With Ae2x3vbQ false it returns after the first name that gives a non-empty result;
            // with true it collects every such result, one per line, as "!" + name + entry 474 +
            // result, and returns null if none gave a result.
            if (cts.IsCancellationRequested == true)
                return null;
            string? r = null;
            // AeJ4byK.AeWz8z is awaited before the names are read, because Ae7jZ5kq is called
            // next.
            await AeJ4byK.AeWz8z(cts);
            List<string> sEvals = AeJ4byK.Ae7jZ5kq();
            foreach (string AeXx2w5w in sEvals)
            {
                // Cancellation is checked before each name, so a cancelled run keeps what it has
                // already collected.
                if (cts.IsCancellationRequested == true)
                    break;
                Ae1v2qYk.AeJY4zk(raldaDex.g[320] + AeXx2w5w);
                // Each name is sent to Ae1v2qYk.AeJY4zk and Clear runs before that name is
                // evaluated.
                Clear();
                Ae0vqGy AeBzQZ = AeJ4byK.AeJZk5x(AeXx2w5w);
                // Names whose Function list is empty are skipped without calling Ae9jZkJ.
                if (AeBzQZ.Function.Count > 0)
                {
                    string? AexZbz0 = await Ae9jZkJ(AeBzQZ, cts);
                    // A cancelled evaluation that gave nothing is recorded as entry 48, so it
                    // shows up in the output, and the next loop check ends the run.
                    if (cts.IsCancellationRequested == true && string.IsNullOrEmpty(AexZbz0) == true)
                        AexZbz0 = raldaDex.g[48];
                    if (!string.IsNullOrEmpty(AexZbz0))
                    {
                        if (!string.IsNullOrEmpty(r))
                            r += Environment.NewLine;
                        r += $"!{AeXx2w5w}{raldaDex.g[474]}{AexZbz0}";
                        if (Ae2x3vbQ == false)
                            break;
                    }
                }

                // The 50 ms pause follows every name, including skipped ones.
                await Task.Delay(50);
            }

            return r;
        }

        /// <summary>
        /// Temporary Calculation
        /// </summary>
        internal async Task<string?> Aej5z5jw(string? Ae8k3bq2k, CancellationTokenSource cts)
        {
            // Evaluates a single key; null comes back for a cancelled token or for a key that is
            // null, empty or absent from AeJ4byK.Ae8j5z8gW.
            if (cts.IsCancellationRequested == true)
                return null;
            if (string.IsNullOrEmpty(Ae8k3bq2k) == true || AeJ4byK.Ae8j5z8gW.ContainsKey(Ae8k3bq2k) == false)
                return null;
            string? r = null;
            Ae0vqGy AeBzQZ = AeJ4byK.AeJZk5x(Ae8k3bq2k);
            r = await Ae9jZkJ(AeBzQZ, cts);
            // Unlike the loop methods, this replaces even a non-empty result with entry 48 once
            // cancellation is requested.
            if (cts.IsCancellationRequested == true)
                return raldaDex.g[48];
            return r;
        }

        /// <summary>
        /// Follows the same steps, checks and output format as Ae8yGz, so a change to one usually
        /// needs the same change in the other.
        /// </summary>
        internal async Task<string?> Aebw7v(bool Ae2x3vbQ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested == true)
                return null;
            string? AeVBjK = null;
            await AeJ4byK.AeWz8z(cts);
            List<string> evalNames = AeJ4byK.Ae7jZ5kq();
            foreach (string AeXx2w5w in evalNames)
            {
                if (cts.IsCancellationRequested == true)
                    break;
                Ae1v2qYk.AeJY4zk(raldaDex.g[320] + AeXx2w5w);
                Clear();
                Ae0vqGy evaluation = AeJ4byK.AeJZk5x(AeXx2w5w);
                if (evaluation.Function.Count > 0)
                {
                    string? result = await Ae9jZkJ(evaluation, cts);
                    if (cts.IsCancellationRequested == true && string.IsNullOrEmpty(result) == true)
                        result = raldaDex.g[48];
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (!string.IsNullOrEmpty(AeVBjK))
                            AeVBjK += Environment.NewLine;
                        AeVBjK += "!" + AeXx2w5w + raldaDex.g[474] + result;
                        if (Ae2x3vbQ == false)
                            break;
                    }
                }

                await Task.Delay(50);
            }

            return AeVBjK;
        }

        /// <summary>
        /// Stores the name in Ae4jQZx, clears AeK1kzB and Ae4j2gQw, and calls AeJg2jX, then runs
        /// the evaluation's non-empty lists through Ae6qq6kK in a fixed order and returns the first
        /// non-empty result, or null.
        /// </summary>
        internal async Task<string?> Ae9jZkJ(Ae0vqGy AeBzQZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested == true)
                return null;
            Ae4jQZx = AeBzQZ.Name;
            AeK1kzB = false;
            try
            {
                Ae4j2gQw.Clear();
                AeJg2jX();
                // When this check fails, no list runs and a fixed "!Error " text is returned.
                if (!Ae1v2qYk.Aex8z7j2z(Ae1v2qYk.AeV8v9jV))
                {
                    return "!Error " + raldaDex.g[477];
                }

                List<List<string>> allFunctions = new();
                if (AeBzQZ.Function.Count > 0)
                    allFunctions.Add(AeBzQZ.Function);
                // Only when raldaDex.Ae1v2qYk.AeV8v9jV equals raldaDex.AeXqbw do the six middle
                // lists run, in this order: Aeb8z3zY, AeVjz6v, Filter, Sort, Top, AejWW8v.
                if (raldaDex.Ae1v2qYk.AeV8v9jV == raldaDex.AeXqbw)
                {
                    if (AeBzQZ.Aeb8z3zY.Count > 0)
                        allFunctions.Add(AeBzQZ.Aeb8z3zY);
                    if (AeBzQZ.AeVjz6v.Count > 0)
                        allFunctions.Add(AeBzQZ.AeVjz6v);
                    if (AeBzQZ.Filter.Count > 0)
                        allFunctions.Add(AeBzQZ.Filter);
                    if (AeBzQZ.Sort.Count > 0)
                        allFunctions.Add(AeBzQZ.Sort);
                    if (AeBzQZ.Top.Count > 0)
                        allFunctions.Add(AeBzQZ.Top);
                    if (AeBzQZ.AejWW8v.Count > 0)
                        allFunctions.Add(AeBzQZ.AejWW8v);
                }

                // AeJBB8v always runs last when it is non-empty; for example, with only Function
                // and AeJBB8v filled, Function runs first and AeJBB8v runs only if Function gave
                // nothing.
                if (AeBzQZ.AeJBB8v.Count > 0)
                    allFunctions.Add(AeBzQZ.AeJBB8v);
                foreach (var f in allFunctions)
                {
                    string? r = await Ae6qq6kK(f, false, cts);
                    // The loop does not check the token itself, but once cancellation is requested
                    // the next empty result becomes entry 48, which is non-empty and returns.
                    if (cts.IsCancellationRequested == true && string.IsNullOrEmpty(r) == true)
                        r = raldaDex.g[48];
                    if (string.IsNullOrEmpty(r) == false)
                    {
                        // AeJg2jX runs before each normal return, both for a result and for null.
                        AeJg2jX();
                        return r;
                    }
                }

                AeJg2jX();
                return null;
            }
            catch (Exception aE)
            {
                // The exception path calls AeqwvZ in place of AeJg2jX and returns the message
                // prefixed with "!Exception ".
                raldaDex.AeqBxv(raldaDex.g[524], aE);
                AeqwvZ();
                string s = "!Exception " + raldaDex.g[525] + aE?.Message;
                // A message that contains entry 497 is replaced by a fixed text built from entry
                // 526.
                if (s.Contains(raldaDex.g[497]))
                    s = "!Exception " + raldaDex.g[526];
                return s;
            }
        }

        /// <summary>
        /// Runs each list in AeJ7wgb, the copy cached by Aeq0xQ8x, in order and stops at the first
        /// non-empty result; returns null when all lists give nothing.
        /// </summary>
        internal async Task<string?> Ae5yGQ(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested == true)
                return null;
            string? r = null;
            try
            {
                foreach (var currentProperties in AeJ7wgb)
                {
                    // Cancellation is checked before each list, and a cancelled empty result
                    // becomes entry 48, which also ends the loop.
                    if (cts.IsCancellationRequested == true)
                        break;
                    r = await Ae6qq6kK(currentProperties, false, cts);
                    if (cts.IsCancellationRequested == true && string.IsNullOrEmpty(r) == true)
                        r = raldaDex.g[48];
                    if (!string.IsNullOrEmpty(r))
                        break;
                }
            }
            catch (Exception aE)
            {
                raldaDex.AeqBxv(raldaDex.g[527], aE);
                // Errors are logged under entry 527 and returned as text built from entries 475
                // and 528 plus the exception message.
                return raldaDex.g[475] + raldaDex.g[528] + aE?.Message;
            }

            return r;
        }

        /// <summary>
        /// Function Execution
        /// </summary>
        internal async Task<string?> AeJJV(int Ae3vZ3gG, CancellationTokenSource cts)
        {
            // Runs the list at index Ae3vZ3gG in AeJ7wgb; each failed check returns a "!"-prefixed
            // message instead of throwing.
            if (cts.IsCancellationRequested == true)
                return null;
            if (AeJ7wgb == null || AeJ7wgb.Count == 0)
                return "!" + raldaDex.g[529] + raldaDex.g[530];
            // The index must be below the count; for example, with 3 lists an index of 3 returns
            // the message ending in "=3". Ae7yxZ is checked against the same count.
            if (Ae3vZ3gG >= AeJ7wgb.Count || Ae7yxZ >= AeJ7wgb.Count)
                return "!" + raldaDex.g[531] + raldaDex.g[532] + "=" + Ae3vZ3gG;
            // An empty or null entry is reported with its index instead of being run.
            if (AeJ7wgb[Ae3vZ3gG] == null || AeJ7wgb[Ae3vZ3gG].Count == 0)
                return "!" + raldaDex.g[533] + raldaDex.g[534] + "=" + Ae3vZ3gG;
            string? r = null;
            try
            {
                // The single list is run through the same Ae6qq6kK call as the other methods, with
                // false as the second argument.
                r = await Ae6qq6kK(AeJ7wgb[Ae3vZ3gG], false, cts);
                if (cts.IsCancellationRequested == true && string.IsNullOrEmpty(r) == true)
                    r = raldaDex.g[48];
                return r;
            }
            catch (Exception aE)
            {
                // Logged under entry 535; the returned text uses entries 475 and 536 plus the
                // exception message.
                raldaDex.AeqBxv(raldaDex.g[535], aE);
                return raldaDex.g[475] + raldaDex.g[536] + aE?.Message;
            }
        }

        #endregion
    }

    #endregion
}
