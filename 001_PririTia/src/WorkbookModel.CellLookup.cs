/*
 * Turns a reference into display text. It asks raldaDex for the value behind the reference. If
 * that value is text holding '!', it is read as a sheet!cell reference: AeqxY maps the sheet part
 * to a worksheet name, and that cell is read from ExcelWorkbook. Cancellation, empty input and
 * non-text values give null, and failed lookups keep the raw text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    internal partial class WorkbookModel
    {
        private async Task<string> ReadReferenceValueAsync(string reference, string dateFormat, CancellationTokenSource cts)
        {
            // Cancellation is checked once, before any lookup.
            if (cts.IsCancellationRequested) return null;
            if (string.IsNullOrEmpty(reference)) return null;

            string Ae6k9kpz = null;
            object Ae6k9krO = raldaDex.Ae3jx9y6w(ownerPane.StepSettings, reference);

            if (Ae6k9krO is string && Ae6k9krO != null)
            {
                Ae6k9kpz = Ae6k9krO as string;

                int Ae4ckvhi = Ae6k9kpz.IndexOf(char.ToString('!'));
                // Text without '!' is not a cross-sheet reference and is returned unchanged.
                if (Ae4ckvhi < 0) return Ae6k9kpz;

                string AeNN9r2g = null;
                string AeyfN3z = null;

                try
                {
                    // For "='My Sheet'!b2:c4" the sheet part becomes "My Sheet" and the cell part
                    // becomes "B2", so only the first cell of a range is read.
                    string AeNN9r2A = Ae6k9kpz.Substring(0, Ae4ckvhi) ?? string.Empty;
                    if (AeNN9r2A.StartsWith(char.ToString('='))) AeNN9r2A = AeNN9r2A.Substring(1);
                    if (AeNN9r2A.Contains(char.ToString('\''))) AeNN9r2A = AeNN9r2A.Replace(char.ToString('\''), string.Empty);

                    AeyfN3z = Ae6k9kpz.Substring(Ae4ckvhi + 1).ToUpper();
                    if (AeyfN3z.Contains(char.ToString(':')))
                        AeyfN3z = AeyfN3z.Substring(0, AeyfN3z.IndexOf(char.ToString(':')));

                    AeNN9r2g = await AeqxY(AeNN9r2A, cts);
                }
                catch { }

                // An empty or failed sheet mapping falls back to the raw reference text.
                if (string.IsNullOrEmpty(AeNN9r2g)) return Ae6k9kpz;

                // The workbook is read only after raldaDex reports ready, or after awaiting it.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                try
                {
                    Microsoft.Office.Interop.Excel.Worksheet Ae5AK3dK = null;
                    try { Ae5AK3dK = (Microsoft.Office.Interop.Excel.Worksheet)ExcelWorkbook.Worksheets[AeNN9r2g]; }
                    catch { Ae5AK3dK = null; }

                    if (Ae5AK3dK != null)
                    {
                        // Ae3q4kXw yields column then row, while Cells takes row first, hence the
                        // swapped order.
                        raldaDex.Ae3q4kXw(AeyfN3z, out int AeNN9r2m, out int AeNN9r2k);
                        var Ae6xzbaa = Ae5AK3dK.Cells[AeNN9r2k, AeNN9r2m];
                        if (Ae6xzbaa.Value == null)
                        {
                            // An empty cell yields null rather than the reference text.
                            Ae6k9kpz = null;
                        }
                        else
                        {
                            if (Ae6xzbaa.Value is DateTime)
                            {
                                // dateFormat applies only to DateTime cell values.
                                Ae6k9kpz = Ae6xzbaa.Value.ToString(dateFormat);
                            }
                            else if (Ae6xzbaa.Value is string)
                            {
                                Ae6k9kpz = Ae6xzbaa.Value;

                            }
                            else
                            {
                                Ae6k9kpz = Ae6xzbaa.Value.ToString();
                            }

                        }
                    }
                }
                catch { }

                AeNN9r2g = null;
                AeyfN3z = null;
            }

            return Ae6k9kpz;
        }
    }
}
