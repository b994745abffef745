/*
 * Turns text values into members of several types by comparing them with entries of the shared
 * table raldaDex.g, and drives queries over a set of named sheets. The Ae… conversion methods test
 * candidates in a fixed order, either by exact ordinal equality or by prefix. Each returns AevYV7b
 * for null, empty or unmatched input. Aeqjb9v keeps a selected key and a cloned snapshot of that
 * key's nested list, and replaces the snapshot only when the content has changed. AebvG loads data
 * through Aej7vwX and runs each sheet's query through Aeq6gW5x, which splits the query into
 * ordered steps for Ae9qQZ9x. A single CancellationTokenSource is passed down this chain and
 * checked between stages.
 */
namespace PririTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        #region Ae4qGKv
        /// <summary>
        /// Tests table entries 360 through 387 in order with exact, case-sensitive ordinal equality
        /// and returns the member paired with the first match. For example, a value equal to entry
        /// 362 returns Ae0kz5wg and stops there. Null, empty and unrecognized strings all give the
        /// same AevYV7b, so a caller cannot tell missing input from unknown input.
        /// </summary>
        public static Ae1jK6y2v Ae4qGKv(string value)
        {
            // IsNullOrEmpty runs first, so Equals is never called on a null value.
            if (string.IsNullOrEmpty(value))
            {
                return Ae1jK6y2v.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[360], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae6vqkx;
            }
            else if (value.Equals(raldaDex.g[361], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AexK3zq;
            }
            else if (value.Equals(raldaDex.g[362], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae0kz5wg;
            }
            else if (value.Equals(raldaDex.g[363], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AekKz0j;
            }
            else if (value.Equals(raldaDex.g[364], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae2kKzK;
            }
            else if (value.Equals(raldaDex.g[365], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae8jBbB;
            }
            else if (value.Equals(raldaDex.g[366], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeQyXY;
            }
            else if (value.Equals(raldaDex.g[367], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae2xKzK;
            }
            else if (value.Equals(raldaDex.g[368], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AejjYY;
            }
            else if (value.Equals(raldaDex.g[369], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae2jBB3v;
            }
            else if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae8jWW8b;
            }
            else if (value.Equals(raldaDex.g[371], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeJ6w0w2g;
            }
            else if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AexYkV;
            }
            else if (value.Equals(raldaDex.g[373], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeJ3k9bj;
            }
            else if (value.Equals(raldaDex.g[374], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Aejw4g8k;
            }
            else if (value.Equals(raldaDex.g[375], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AexQQB;
            }
            else if (value.Equals(raldaDex.g[376], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae8x9qQY;
            }
            else if (value.Equals(raldaDex.g[377], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae5jkBX;
            }
            else if (value.Equals(raldaDex.g[378], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeQ0vkJ;
            }
            else if (value.Equals(raldaDex.g[379], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeQGX9q;
            }
            else if (value.Equals(raldaDex.g[380], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae9jq1z8y;
            }
            else if (value.Equals(raldaDex.g[381], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeJQZW;
            }
            else if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae3qgxJ;
            }
            else if (value.Equals(raldaDex.g[383], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Aeq3q4zj;
            }
            else if (value.Equals(raldaDex.g[384], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae5j8w9g7q;
            }
            else if (value.Equals(raldaDex.g[385], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AejQzG;
            }
            else if (value.Equals(raldaDex.g[386], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.AeqG8xZ;
            }
            else if (value.Equals(raldaDex.g[387], StringComparison.Ordinal))
            {
                return Ae1jK6y2v.Ae6q3j2x4y;
            }
            // Any string that matches none of the entries falls through to the same default as
            // empty input.
            return Ae1jK6y2v.AevYV7b;
        }
        #endregion
        #region Aeq9g2k8k
        /// <summary>
        /// Uses the same exact-match scheme as Ae4qGKv. It shares entries 360 and 372 with that
        /// method, so those two strings map to members with the same names (Ae6vqkx, AexYkV) in
        /// both result types, and it adds entries 388 to 391.
        /// </summary>
        public static Ae7jKYk Aeq9g2k8k(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Ae7jKYk.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[360], StringComparison.Ordinal))
            {
                return Ae7jKYk.Ae6vqkx;
            }
            else if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
            {
                return Ae7jKYk.AexYkV;
            }
            else if (value.Equals(raldaDex.g[388], StringComparison.Ordinal))
            {
                return Ae7jKYk.Ae5xQQ6x;
            }
            else if (value.Equals(raldaDex.g[389], StringComparison.Ordinal))
            {
                return Ae7jKYk.AeQj5x8v;
            }
            else if (value.Equals(raldaDex.g[390], StringComparison.Ordinal))
            {
                return Ae7jKYk.AeKzg3j;
            }
            else if (value.Equals(raldaDex.g[391], StringComparison.Ordinal))
            {
                return Ae7jKYk.Aeqy2xW;
            }
            return Ae7jKYk.AevYV7b;
        }
        #endregion
        #region AeJJ0wg
        /// <summary>
        /// Exact ordinal matching over entries 360 and 372, both shared with the two methods above,
        /// and then entries 392 to 397. Anything else yields AevYV7b.
        /// </summary>
        public static AeJ9gz1q AeJJ0wg(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeJ9gz1q.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[360], StringComparison.Ordinal))
            {
                return AeJ9gz1q.Ae6vqkx;
            }
            else if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
            {
                return AeJ9gz1q.AexYkV;
            }
            else if (value.Equals(raldaDex.g[392], StringComparison.Ordinal))
            {
                return AeJ9gz1q.AeVqkq;
            }
            else if (value.Equals(raldaDex.g[393], StringComparison.Ordinal))
            {
                return AeJ9gz1q.Ae8v7kY3j;
            }
            else if (value.Equals(raldaDex.g[394], StringComparison.Ordinal))
            {
                return AeJ9gz1q.AejjYb;
            }
            else if (value.Equals(raldaDex.g[395], StringComparison.Ordinal))
            {
                return AeJ9gz1q.Ae0jkBZ;
            }
            else if (value.Equals(raldaDex.g[396], StringComparison.Ordinal))
            {
                return AeJ9gz1q.Ae7jbBy;
            }
            else if (value.Equals(raldaDex.g[397], StringComparison.Ordinal))
            {
                return AeJ9gz1q.Ae0kYYy;
            }
            return AeJ9gz1q.AevYV7b;
        }
        #endregion
        #region AeQG0k8z
        /// <summary>
        /// Matches by prefix rather than equality, so the order of the tests matters. A value that
        /// begins with entry 398 returns AeK6z7g2y even if it also begins with a later entry. If
        /// any entry is itself a prefix of a later one, values starting with it can never reach the
        /// later branch.
        /// </summary>
        public static AejKk5g AeQG0k8z(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AejKk5g.AevYV7b;
            }
            else if (value.StartsWith(raldaDex.g[398], StringComparison.Ordinal))
            {
                return AejKk5g.AeK6z7g2y;
            }
            else if (value.StartsWith(raldaDex.g[399], StringComparison.Ordinal))
            {
                return AejKk5g.AeXKQV;
            }
            else if (value.StartsWith(raldaDex.g[400], StringComparison.Ordinal))
            {
                return AejKk5g.AeK7z9gB;
            }
            else if (value.StartsWith(raldaDex.g[401], StringComparison.Ordinal))
            {
                return AejKk5g.Ae2xKQX;
            }
            else if (value.StartsWith(raldaDex.g[402], StringComparison.Ordinal))
            {
                return AejKk5g.AeJWg9v;
            }
            else if (value.StartsWith(raldaDex.g[403], StringComparison.Ordinal))
            {
                return AejKk5g.AeX9kqJ;
            }
            else if (value.StartsWith(raldaDex.g[404], StringComparison.Ordinal))
            {
                return AejKk5g.AeKzw8y;
            }
            else if (value.StartsWith(raldaDex.g[405], StringComparison.Ordinal))
            {
                return AejKk5g.AeXKZ5x;
            }
            else if (value.StartsWith(raldaDex.g[406], StringComparison.Ordinal))
            {
                return AejKk5g.Ae4k9zwb;
            }

            // Reached when the value starts with none of entries 398 to 406.
            return AejKk5g.AevYV7b;
        }
        #endregion
        #region AexQkW
        /// <summary>
        /// Prefix matching over entries 407 to 412, taken in order with the first hit winning. As
        /// in AeQG0k8z, reordering the branches can change the result for values that start with
        /// more than one entry.
        /// </summary>
        public static AeK2q7wW AexQkW(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeK2q7wW.AevYV7b;
            }
            else if (value.StartsWith(raldaDex.g[407], StringComparison.Ordinal))
            {
                return AeK2q7wW.Aev9g5gq;
            }
            else if (value.StartsWith(raldaDex.g[408], StringComparison.Ordinal))
            {
                return AeK2q7wW.Ae5v1y7bV;
            }
            else if (value.StartsWith(raldaDex.g[409], StringComparison.Ordinal))
            {
                return AeK2q7wW.AekyYb;
            }
            else if (value.StartsWith(raldaDex.g[410], StringComparison.Ordinal))
            {
                return AeK2q7wW.AeVk7y6y;
            }
            else if (value.StartsWith(raldaDex.g[411], StringComparison.Ordinal))
            {
                return AeK2q7wW.AeK0y9gJ;
            }
            else if (value.StartsWith(raldaDex.g[412], StringComparison.Ordinal))
            {
                return AeK2q7wW.Ae5vy0b4y;
            }

            return AeK2q7wW.AevYV7b;
        }
        #endregion
        #region AeQ2vV5y
        /// <summary>
        /// Mostly exact matching over entries 413 to 424. Entry 417 is tested with StartsWith, and
        /// that test comes before the exact tests for 418 to 424. If one of those values began with
        /// entry 417's text, it would map to Ae4kZgw instead of its own member.
        /// </summary>
        public static AeJQ5bg AeQ2vV5y(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeJQ5bg.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[413], StringComparison.Ordinal))
            {
                return AeJQ5bg.Aev1kWB;
            }
            else if (value.Equals(raldaDex.g[414], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae0kQZb;
            }
            else if (value.Equals(raldaDex.g[415], StringComparison.Ordinal))
            {
                return AeJQ5bg.AeKKQW;
            }
            else if (value.Equals(raldaDex.g[416], StringComparison.Ordinal))
            {
                return AeJQ5bg.Aex5kQ7b;
            }
            else if (value.StartsWith(raldaDex.g[417], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae4kZgw;
            }
            else if (value.Equals(raldaDex.g[418], StringComparison.Ordinal))
            {
                return AeJQ5bg.AeX2kQY;
            }
            else if (value.Equals(raldaDex.g[419], StringComparison.Ordinal))
            {
                return AeJQ5bg.AeKkq0g;
            }
            else if (value.Equals(raldaDex.g[420], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae7kKZb;
            }
            else if (value.Equals(raldaDex.g[421], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae1xK6zv;
            }
            else if (value.Equals(raldaDex.g[422], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae0k7zgQ;
            }
            else if (value.Equals(raldaDex.g[423], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae9xkzy;
            }
            else if (value.Equals(raldaDex.g[424], StringComparison.Ordinal))
            {
                return AeJQ5bg.Ae6kk1zY;
            }
            return AeJQ5bg.AevYV7b;
        }
        #endregion
        #region AeJQq5b
        /// <summary>
        /// Exact matching over entries 425 to 445, except entry 431, which is a prefix test placed
        /// after the exact tests for 425 to 430. Any later exact value that starts with entry 431
        /// would be taken by the prefix branch first.
        /// </summary>
        public static AeJb1qK AeJQq5b(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return AeJb1qK.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[425], StringComparison.Ordinal))
            {
                return AeJb1qK.AeVk6y9v;
            }
            else if (value.Equals(raldaDex.g[426], StringComparison.Ordinal))
            {
                return AeJb1qK.Aejw4wW;
            }
            else if (value.Equals(raldaDex.g[427], StringComparison.Ordinal))
            {
                return AeJb1qK.AexQQ0j;
            }
            else if (value.Equals(raldaDex.g[428], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae3v4yv6z;
            }
            else if (value.Equals(raldaDex.g[429], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae3xqQK;
            }
            else if (value.Equals(raldaDex.g[430], StringComparison.Ordinal))
            {
                return AeJb1qK.AeX6k6zB;
            }
            else if (value.StartsWith(raldaDex.g[431], StringComparison.Ordinal))
            {
                return AeJb1qK.AeVGg9z;
            }
            else if (value.Equals(raldaDex.g[432], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae1k6yYg;
            }
            else if (value.Equals(raldaDex.g[433], StringComparison.Ordinal))
            {
                return AeJb1qK.AekkQb;
            }
            else if (value.Equals(raldaDex.g[434], StringComparison.Ordinal))
            {
                return AeJb1qK.AebzzZ;
            }
            else if (value.Equals(raldaDex.g[435], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae0kyY0v;
            }
            else if (value.Equals(raldaDex.g[436], StringComparison.Ordinal))
            {
                return AeJb1qK.Aev7k5yX;
            }
            else if (value.Equals(raldaDex.g[437], StringComparison.Ordinal))
            {
                return AeJb1qK.Aej3w7w3y;
            }
            else if (value.Equals(raldaDex.g[438], StringComparison.Ordinal))
            {
                return AeJb1qK.AexKz9j;
            }
            else if (value.Equals(raldaDex.g[439], StringComparison.Ordinal))
            {
                return AeJb1qK.AeVQKG;
            }
            else if (value.Equals(raldaDex.g[440], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae3vg7gB;
            }
            else if (value.Equals(raldaDex.g[441], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae5vGg7y;
            }
            else if (value.Equals(raldaDex.g[442], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae6kyWx;
            }
            else if (value.Equals(raldaDex.g[443], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae1kY8wj;
            }
            else if (value.Equals(raldaDex.g[444], StringComparison.Ordinal))
            {
                return AeJb1qK.Ae8k7kzx;
            }
            else if (value.Equals(raldaDex.g[445], StringComparison.Ordinal))
            {
                return AeJb1qK.AeVq8kb;
            }
            return AeJb1qK.AevYV7b;
        }
        #endregion
        #region Ae9xyBv
        /// <summary>
        /// Exact matching over entries 446 to 453, with entry 452 tested as a prefix. It then
        /// reuses entries 434, 435, 436, 442 and 443 from AeJQq5b, which map to members with the
        /// same names in Aekw0bW. Those shared entries are checked after the prefix test, so a
        /// shared value that starts with entry 452 returns Ae4v8q3k8k.
        /// </summary>
        public static Aekw0bW Ae9xyBv(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Aekw0bW.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[446], StringComparison.Ordinal))
            {
                return Aekw0bW.AevgWG;
            }
            else if (value.Equals(raldaDex.g[447], StringComparison.Ordinal))
            {
                return Aekw0bW.Ae9kkQY;
            }
            else if (value.Equals(raldaDex.g[448], StringComparison.Ordinal))
            {
                return Aekw0bW.AeXK4qK;
            }
            else if (value.Equals(raldaDex.g[449], StringComparison.Ordinal))
            {
                return Aekw0bW.AekKq2q;
            }
            else if (value.Equals(raldaDex.g[450], StringComparison.Ordinal))
            {
                return Aekw0bW.AeV5qkj;
            }
            else if (value.Equals(raldaDex.g[451], StringComparison.Ordinal))
            {
                return Aekw0bW.AekzWW;
            }
            else if (value.StartsWith(raldaDex.g[452], StringComparison.Ordinal))
            {
                return Aekw0bW.Ae4v8q3k8k;
            }
            else if (value.Equals(raldaDex.g[453], StringComparison.Ordinal))
            {
                return Aekw0bW.AeKzg6z;
            }
            else if (value.Equals(raldaDex.g[435], StringComparison.Ordinal))
            {
                return Aekw0bW.Ae0kyY0v;
            }
            else if (value.Equals(raldaDex.g[436], StringComparison.Ordinal))
            {
                return Aekw0bW.Aev7k5yX;
            }
            else if (value.Equals(raldaDex.g[442], StringComparison.Ordinal))
            {
                return Aekw0bW.Ae6kyWx;
            }
            else if (value.Equals(raldaDex.g[443], StringComparison.Ordinal))
            {
                return Aekw0bW.Ae1kY8wj;
            }
            else if (value.Equals(raldaDex.g[434], StringComparison.Ordinal))
            {
                return Aekw0bW.AebzzZ;
            }
            return Aekw0bW.AevYV7b;
        }
        #endregion
        #region Ae1qqQv
        /// <summary>
        /// Plain exact matching over entries 454 to 461. Null, empty or unmatched input returns
        /// AevYV7b.
        /// </summary>
        public static Ae0g7w3b Ae1qqQv(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Ae0g7w3b.AevYV7b;
            }
            else if (value.Equals(raldaDex.g[454], StringComparison.Ordinal))
            {
                return Ae0g7w3b.Aek2yw9k;
            }
            else if (value.Equals(raldaDex.g[455], StringComparison.Ordinal))
            {
                return Ae0g7w3b.AevKYB;
            }
            else if (value.Equals(raldaDex.g[456], StringComparison.Ordinal))
            {
                return Ae0g7w3b.Ae7v0yKg;
            }
            else if (value.Equals(raldaDex.g[457], StringComparison.Ordinal))
            {
                return Ae0g7w3b.AevkwY;
            }
            else if (value.Equals(raldaDex.g[458], StringComparison.Ordinal))
            {
                return Ae0g7w3b.AeKK3zv;
            }
            else if (value.Equals(raldaDex.g[459], StringComparison.Ordinal))
            {
                return Ae0g7w3b.AeVq6vz;
            }
            else if (value.Equals(raldaDex.g[460], StringComparison.Ordinal))
            {
                return Ae0g7w3b.AeK9kqv;
            }
            else if (value.Equals(raldaDex.g[461], StringComparison.Ordinal))
            {
                return Ae0g7w3b.Ae6v3k9gz;
            }
            return Ae0g7w3b.AevYV7b;
        }
        #endregion
        #region Aeqjb9v
        /// <summary>
        /// Selects key Aekk3gX from Aej7vwX.Ae6j4zKx and keeps a snapshot of its nested list in
        /// Ae2jWzz. A key that differs from the stored key resets the selection state. The same key
        /// triggers a change check that swaps in a new snapshot only when the content differs. An
        /// empty or absent key, or an exception, goes to Ae5qggg. Whatever branch ran, Ae2y8g8z and
        /// AeKg6y are then called.
        /// </summary>
        internal void Aeqjb9v(string Aekk3gX)
        {
            try
            {
                // Both conditions must hold. An empty key skips the dictionary lookup, and an
                // unknown key is treated the same as an empty one.
                if (!string.IsNullOrEmpty(Aekk3gX) && Aej7vwX.Ae6j4zKx.ContainsKey(Aekk3gX))
                {
                    if (Aej5z7kB != Aekk3gX)
                    {
                        // Ae3y1zK is reset to -1 only when the selected key changes. Selecting the
                        // same key again leaves it untouched.
                        Ae3y1zK = -1;
                        Aej5z7kB = Aekk3gX;
                        // The snapshot is the result of raldaDex.Clone, not the dictionary entry
                        // itself. The change check later compares this stored value against a
                        // fresh clone.
                        Ae2jWzz = raldaDex.Clone(Aej7vwX.Ae6j4zKx[Aekk3gX]);
                    }
                    else
                    {
                        // Compares the fresh clone with the stored one. A different number of
                        // rows, a different length in any row, or any element that differs by !=
                        // marks it changed. Example: stored rows of lengths [3,3] and latest rows
                        // [3,4] differ in row 1's length, so changed is set and the outer loop
                        // stops.
                        var changed = false;
                        var latest = raldaDex.Clone(Aej7vwX.Ae6j4zKx[Aekk3gX]);
                        if (latest.Count == Ae2jWzz.Count)
                        {
                            for (var i = 0; i < Ae2jWzz.Count; i++)
                            {
                                if (latest[i].Count == Ae2jWzz[i].Count)
                                {
                                    for (var j = 0; j < Ae2jWzz[i].Count; j++)
                                    {
                                        if (latest[i][j] != Ae2jWzz[i][j])
                                        {
                                            changed = true;
                                            // This break leaves only the inner element loop. The
                                            // check below ends the outer row loop.
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    changed = true;
                                }
                                if (changed)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            changed = true;
                        }
                        if (changed)
                        {
                            // The stored snapshot is replaced only when something differs. Equal
                            // content keeps the existing Ae2jWzz instance.
                            Ae2jWzz = latest;
                        }
                    }
                }
                else
                {
                    // An empty key, or one not in Ae6j4zKx, leads to Ae5qggg instead of a snapshot
                    // update.
                    Ae5qggg();
                }
            }
            catch (Exception ex)
            {
                // Any exception during lookup, clone or comparison is logged under entry 462, then
                // handled the same way as an unknown key.
                raldaDex.AeQ8vyG(raldaDex.g[462], ex);
                Ae5qggg();
            }
            // These two calls run after the try/catch on every path, using whatever Aej5z7kB holds
            // at that point.
            Ae2y8g8z(Aej5z7kB);
            AeKg6y();
        }
        #endregion
        #region AebvG
        /// <summary>
        /// Runs the query of every sheet and returns the collected error text, or null when nothing
        /// failed. It returns null immediately if cancellation was already requested. When AeXKBQ
        /// is true, later sheets still run after a failure. When it is false, the loop stops at the
        /// first sheet that reports a result.
        /// </summary>
        internal async Task<string> AebvG(bool AeXKBQ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string errors = null;
            // The load through AeY7yX is awaited before the sheet list is read, so Aeq9gWJ sees
            // the loaded state.
            await Aej7vwX.AeY7yX(cts);
            List<string> sheets = Aej7vwX.Aeq9gWJ();
            foreach (string sheetName in sheets)
            {
                // Cancellation is checked before each sheet, so a cancel stops the loop without
                // starting the next query.
                if (cts.IsCancellationRequested)
                {
                    break;
                }
                AeV3zk2j.Ae8jBqQ(raldaDex.g[310] + sheetName);
                // Clear runs before each sheet's query is built, so each sheet starts from a
                // cleared state.
                Clear();
                Ae3v6zBK query = Aej7vwX.Ae6q4gWk(sheetName);
                // Sheets whose query has no Function entries are skipped without running, but they
                // still get the 50 ms pause.
                if (query.Function.Count > 0)
                {
                    string result = await Aeq6gW5x(query, cts);
                    // A cancelled query that returned nothing is given entry 47 as its result. The
                    // cancelled sheet is therefore reported, and when AeXKBQ is false the loop
                    // stops.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                    {
                        result = raldaDex.g[47];
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Entries are joined with Environment.NewLine. Example: failures r1 on
                        // sheet A and r2 on sheet B give "!A" + entry 463 + "r1", a newline, then
                        // "!B" + entry 463 + "r2".
                        if (!string.IsNullOrEmpty(errors))
                        {
                            errors += Environment.NewLine;
                        }
                        errors += "!" + sheetName + raldaDex.g[463] + result;
                        // Without AeXKBQ the first failure ends the loop, and the delay below is
                        // skipped for that sheet.
                        if (!AeXKBQ)
                        {
                            break;
                        }
                    }
                }
                // Pauses 50 ms after each sheet that did not break the loop, whether or not its
                // query ran.
                await Task.Delay(50);
            }
            return errors;
        }
        #endregion
        #region Aeq6gW5x
        /// <summary>
        /// Runs one query as a sequence of steps. It records the query's Name in AeJZk6y, resets
        /// Ae5k1jG9v, clears AeJwJ6z and calls AeJW5j4v before doing any work. It returns null when
        /// every step succeeds, the first non-empty step result otherwise, and a "!Error " or
        /// "!Exception " string for a failed precondition or a thrown exception.
        /// </summary>
        internal async Task<string> Aeq6gW5x(Ae3v6zBK AevWBX, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            AeJZk6y = AevWBX.Name;
            Ae5k1jG9v = false;
            try
            {
                AeJwJ6z.Clear();
                AeJW5j4v();
                // If AeV3zk2j.AeJgJZ rejects AeV3zk2j.Ae8v2xGj, it returns an error built from
                // entry 466 and no steps run.
                if (!AeV3zk2j.AeJgJZ(AeV3zk2j.Ae8v2xGj))
                {
                    return "!Error " + raldaDex.g[466];
                }
                // Steps are queued in a fixed order and empty lists are skipped. Example: if
                // Function has two entries, Filter one and the rest none, and the condition below
                // holds, steps is [Function, Filter], plus Ae4jvy4x when that list is non-empty.
                List<List<string>> steps = new List<List<string>>();
                if (AevWBX.Function.Count > 0)
                {
                    steps.Add(AevWBX.Function);
                }
                // The six middle lists (AeV6w9bZ, AevZ2y3j, Filter, Sort, Top, Ae5j8y8wg) are
                // queued only when raldaDex.AeV3zk2j.Ae8v2xGj equals raldaDex.AeXZ3b8j. Otherwise
                // only Function and Ae4jvy4x can run.
                if (raldaDex.AeV3zk2j.Ae8v2xGj == raldaDex.AeXZ3b8j)
                {
                    if (AevWBX.AeV6w9bZ.Count > 0)
                    {
                        steps.Add(AevWBX.AeV6w9bZ);
                    }
                    if (AevWBX.AevZ2y3j.Count > 0)
                    {
                        steps.Add(AevWBX.AevZ2y3j);
                    }
                    if (AevWBX.Filter.Count > 0)
                    {
                        steps.Add(AevWBX.Filter);
                    }
                    if (AevWBX.Sort.Count > 0)
                    {
                        steps.Add(AevWBX.Sort);
                    }
                    if (AevWBX.Top.Count > 0)
                    {
                        steps.Add(AevWBX.Top);
                    }
                    if (AevWBX.Ae5j8y8wg.Count > 0)
                    {
                        steps.Add(AevWBX.Ae5j8y8wg);
                    }
                }
                // Ae4jvy4x is queued last whatever the condition above, so it runs only after
                // every earlier step returned an empty result.
                if (AevWBX.Ae4jvy4x.Count > 0)
                {
                    steps.Add(AevWBX.Ae4jvy4x);
                }
                foreach (var step in steps)
                {
                    // Each step is passed to Ae9qQZ9x with false and the shared token source. The
                    // steps run one at a time, in queue order.
                    string result = await Ae9qQZ9x(step, false, cts);
                    // As in AebvG, a step that was cancelled and returned nothing is given entry
                    // 47, so cancellation stops the remaining steps and is reported as a failure.
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                    {
                        result = raldaDex.g[47];
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        // AeJW5j4v is called before the early return and again after the loop, so
                        // it runs at both the start and the end of a normal run.
                        AeJW5j4v();
                        return result;
                    }
                }
                AeJW5j4v();
                return null;
            }
            catch (Exception ex)
            {
                // The exception is logged under entry 510 and Ae5q3y2gW is called. AeJW5j4v is not
                // called again on this path.
                raldaDex.AeQ8vyG(raldaDex.g[510], ex);
                Ae5q3y2gW();
                string message = "!Exception " + raldaDex.g[511] + ex?.Message;
                // If the built message contains entry 484, it is replaced by a fixed message from
                // entry 512, and the exception's own text is not returned in that case.
                if (message.Contains(raldaDex.g[484]))
                {
                    message = "!Exception " + raldaDex.g[512];
                }
                return message;
            }
        }
        #endregion
    }
}
