/*
 * Copies a table between the current-table entry and a named entry of AeKXw1b, or, with the sync
 * flag, publishes the current table's columns into AejGqZ. A non-empty source name copies the
 * current table into that name. Otherwise, an existing target name copies that entry into the
 * current table. The copy clones each column array it gets from the source, so the new table holds
 * its own arrays. Returns null on success, the cancellation text when cancelled, or a fixed text
 * when neither name applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ExcelDna.Integration;
using System.Text.Json;
using System.Runtime.CompilerServices;

namespace PririTia {
    public partial class AeKy5gY {
        private async Task<string> Aejv6xb(string p, CancellationTokenSource cts) {
            if (!AeKXw1b.ContainsKey("ᴁ Current Table")) {
                AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
            }
            string src = AeXW2bZ(raldaDex.g[631]);
            string trg = AeXW2bZ(raldaDex.g[907]);
            bool sync = AeQq8v2x(raldaDex.g[824]);
            string srcDName = null; // source dictionary entry key name
            string trgDName = null;

            // The current table was ensured above, so any non-empty source name takes this branch
            // ahead of the target name.
            if (AeKXw1b != null && AeKXw1b.ContainsKey("ᴁ Current Table") && !string.IsNullOrEmpty(src)) {
                srcDName = "ᴁ Current Table";
                trgDName = src;
            }
            else if (AeKXw1b != null && !string.IsNullOrEmpty(trg) && AeKXw1b.ContainsKey(trg)) {
                srcDName = trg; 
                trgDName = "ᴁ Current Table";
            }

            // With sync nothing is copied: each column is stored as a list of strings from AeJyYV
            // under its header prefixed with "ᴁ", and Remove before Add replaces an existing key
            // instead of throwing on a duplicate.
            if ((AeKXw1b != null) && (sync) && AeKXw1b.TryGetValue("ᴁ Current Table", out aeTable table)) {
				int columnCount = table.Ae3j9bbx.Count;
				for (int i = 0; i < columnCount; i++) {
                    string[] colObjects = table.AeJyYV(i);
                    string name = "ᴁ" + table.Ae7kjqQ(i);
                    List<string> colList = colObjects.ToList<string>();

                    AejGqZ.Remove(name);
                    AejGqZ.Add(name, colList);
                }
                return null;
            }

            if (!string.IsNullOrEmpty(srcDName) && !string.IsNullOrEmpty(trgDName)) {
                // The old target entry is removed first and kept in replaced so it can be
                // restored.
                AeKXw1b.Remove(trgDName, out aeTable replaced);
                aeTable source = AeKXw1b[srcDName];
                aeTable copy = new aeTable(this);
                int columnCount = source.Ae3j9bbx.Count;
                for (int i = 0; i < columnCount; i++) {
                    if (source.Aex4jKZ(i) == 1) {
                        string[] strings = (string[])source.Aex4jKy(i).Clone();
                        copy.addColumn(strings, source.Ae7kjqQ(i));
                    }
                    else if (source.Aex4jKZ(i) == 2) {
                        double?[] doubles = (double?[])source.Ae6jvbz(i).Clone();
                        copy.addColumn(doubles, source.Ae7kjqQ(i));
                    }
                    else if (source.Aex4jKZ(i) == 3) {
                        DateTime?[] dates = (DateTime?[])source.Aex9jk7j(i).Clone();
                        copy.addColumn(dates, source.Ae7kjqQ(i));
                    }
                    else {
                        copy.AeXQK6k(source.Ae7kjqQ(i));
                    }
                    // On cancellation the removed target is put back, leaving the dictionary as it
                    // was before the call.
                    if (cts.IsCancellationRequested) { if (replaced != null) { AeKXw1b[trgDName] = replaced; } await Task.Yield(); return raldaDex.g[48]; }
                }
                AeKXw1b.Add(trgDName, copy);
                return null;
            }
            return raldaDex.g[908];
        }
    }
}
