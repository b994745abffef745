/*
 * Orders table rows by a chain of column keys, sends a message with one file attachment by three
 * routes (MIME text posted over HTTP, a hand-built JSON body posted over HTTP, or SMTP), and moves
 * content from the current control Aege into RouteData slots. Ae8k8jkX reads one key per recursion
 * level and heap-sorts that column through Ae3k6w8xz. It passes each run of equal values on to the
 * next key, so rows come out ordered by the first key, then the second, and so on. The mail
 * methods are static, return null when nothing went wrong and return error text otherwise;
 * exceptions and relayed server errors start with '!', the same mark Ae7kg0w uses to colour and
 * log its status message. Ae7kg0w stores that message in Ae0x3v8v, which AeByg later reads as the
 * address it records on the first grid row, while the RouteData handlers clear their slots before
 * writing and Aey7j, AeX and AeQ8z keep the AeQZq0j items in step with Ae2jWzz.
 */
using Microsoft.CSharp;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        #region Methods:

        /// <summary>
        /// Recursive multi-key ordering. filters[filterIndex] names the column for this level,
        /// subsetRows holds the table row numbers still tied from earlier levels (null at the top
        /// level, meaning every row), and resultRows receives row numbers in final order. Rows
        /// whose key is unique at this level are appended at once, and each run of equal keys is
        /// passed down as the new subsetRows for filterIndex + 1. The return value is null when
        /// processing finished, otherwise an error text, which stops every level above at once and
        /// leaves resultRows partly filled.
        /// </summary>
        private string Ae8k8jkX(List<string> filters, int filterIndex, List<int> subsetRows, aeTable table, ref List<int> resultRows)
        {
            // Past the last key, the rows still tied are put in row-number order, so rows tied on
            // every key keep table order. With no filters at all and a null subset, nothing is
            // added here.
            if (filterIndex >= filters.Count)
            {
                if (subsetRows != null && subsetRows.Count > 0)
                {
                    // sort the results in order as the points were transversed on chart
                    subsetRows.Sort();
                    resultRows.AddRange(subsetRows);
                }

                return null;
            }

            string sFilter = filters[filterIndex] ?? "";
            // An empty key entry ends this branch without adding subsetRows to resultRows, so tied
            // rows that reach an empty key are left out of the result.
            if (string.IsNullOrEmpty(sFilter))
            {
                return null;
            }

            // 2024.05.27 - FIX: if gets case "C > ♦" - will move to next condition C: "C ♦", then index will fail "C " - so add " " to ends with space (earlier versions where this failed for this requirement)
            if (sFilter.EndsWith(char.ToString(' ') + "♦"))
            {
                sFilter += " ";
            }

            // extra flags
            bool bColumnLookup = false;
            bool bMatchCase = false;

            // get the parts
            string sColumnName = "";
            string sFilterType = "";
            bool bExclude = false;
            // A key is split on raldaDex.MessageSeparator into column name, value type, direction
            // text and optional flags. With fewer than three parts the column name stays empty,
            // and the scan below then matches only a column whose name is empty.
            string[] parts = sFilter.Split(new string[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            // More than four parts turns on both the lookup through raldaDex.AeJgX2v and
            // case-sensitive text comparison. Otherwise parts[3] can turn on one of the two, and
            // any other value leaves both off.
            if (parts.Length > 4)
            {
                bColumnLookup = true;
                bMatchCase = true;
            }
            else if (parts.Length > 3 && parts[3] == raldaDex.g[830])
            {
                bColumnLookup = true;
                bMatchCase = false;
            }
            else if (parts.Length > 3 && parts[3] == raldaDex.g[888])
            {
                bColumnLookup = false;
                bMatchCase = true;
            }
            else
            {
                bColumnLookup = false;
                bMatchCase = false;
            }
            if (parts.Length > 2)
            {
                sColumnName = parts[0];
                sFilterType = parts[1];
                // The prefix test ignores case. bExclude is passed to the heap sort as its
                // ascending argument, so it sets the sort direction of this level only.
                bExclude = parts[2].StartsWith(raldaDex.g[889], StringComparison.OrdinalIgnoreCase);
            }

            // columnIndex stays -1 when no column matches, which leads to the error return below.
            int columnIndex = -1;
            if (bColumnLookup)
            {
                columnIndex = raldaDex.AeJgX2v(sColumnName);
            }
            else
            {
                // 2025.08.01 - speedup by getting column by column index is fastest (from TableColumn)
                int columnCount = table.Aej0v9y5g.Count;
                // Case-insensitive scan of the column names, in which the first match wins when
                // two names differ only by case.
                for (int i = 0; i < columnCount; i++)
                {
                    if (table.AekQ3qy(i).Equals(sColumnName, StringComparison.OrdinalIgnoreCase))
                    {
                        columnIndex = i;
                        break;
                    }
                }
            }
            if (columnIndex == -1)
            {
                // The error text is the g[604] message, the separator, then the column name taken
                // from the key, so the caller can show which name failed.
                return raldaDex.g[604] + raldaDex.MessageSeparator + sColumnName;
            }

            // get the underlying list and filter
            int columnType = table.Aex6qK1x(columnIndex);
            // Only the array that matches valueKind gets filled. The other two stay empty and are
            // never indexed, because the grouping loop reads only the array that valueKind
            // selects.
            List<int> sortedOrder = new List<int>();
            string[] textValues = Array.Empty<string>();
            int[] intValues = Array.Empty<int>();
            double?[] numberValues = Array.Empty<double?>();

            // valueKind records which array holds the sorted values: 1 text, 2 nullable numbers, 4
            // integers. It stays 0 when columnType is 1 and the value type matches none of the
            // four names; sortedOrder is then empty and this level adds no rows.
            int valueKind = 0;
            // Columns of type 1 are read according to the value type in parts[1]. Types 2 and 3
            // are always numeric, and every other type is read as text.
            if (columnType == 1)
            {
                if (sFilterType.Equals(raldaDex.g[829], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (subsetRows == null)
                    {
                        // With no subset the whole column is copied, because the heap sort
                        // reorders the array it is given and the lowercasing below writes into it;
                        // working on the table's own array would change the table.
                        textValues = (string[])table.Ae6xqvZ(columnIndex).Clone();
                    }
                    else
                    {
                        // With a subset, position k of the returned array belongs to row
                        // subsetRows[k], which is why the grouping loop maps positions back
                        // through subsetRows.
                        textValues = table.Ae6qvB3z(columnIndex, subsetRows);
                    }
                    int count = textValues.Length;
                    // Lowercasing before the sort makes both the order and the equality test in
                    // the grouping loop ignore case, so "Ann" and "ann" fall into one run.
                    if (!bMatchCase)
                    {
                        // 2025.09.04 - speed up
                        for (int i = 0; i < count; i++)
                        {
                            if (textValues[i] != null)
                            {
                                textValues[i] = textValues[i].ToLowerInvariant();
                            }
                        }
                    }
                    sortedOrder = Ae3k6w8xz<string>(ref textValues, bExclude);
                }
                else if (sFilterType.Equals(raldaDex.g[890], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 4;
                    if (subsetRows == null)
                    {
                        intValues = (int[])table.Ae2q5qqQ(columnIndex).Clone();
                    }
                    else
                    {
                        intValues = table.AeXk5q(columnIndex, subsetRows);
                    }
                    sortedOrder = Ae3k6w8xz<int>(ref intValues, bExclude);
                }
                else if (sFilterType.Equals(raldaDex.g[891], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 1;
                    if (subsetRows == null)
                    {
                        textValues = (string[])table.Ae6xqvZ(columnIndex).Clone();
                    }
                    else
                    {
                        textValues = table.Ae6qvB3z(columnIndex, subsetRows);
                    }
                    int count = textValues.Length;

                    // 2025.09.04 - speed up
                    for (int i = 0; i < count; i++)
                    {
                        string text = textValues[i];
                        if (text != null)
                        {
                            if (text.Contains('@'))
                            {
                                if (bMatchCase)
                                {
                                    textValues[i] = text.Substring(text.IndexOf('@'), text.Length - text.IndexOf('@'));
                                }
                                else
                                {
                                    textValues[i] = text.Substring(text.IndexOf('@'), text.Length - text.IndexOf('@')).ToLowerInvariant();
                                }
                            }
                            else if (bMatchCase)
                            {
                                textValues[i] = text;
                            }
                            else
                            {
                                textValues[i] = text.ToLowerInvariant();
                            }
                        }
                    }
                    sortedOrder = Ae3k6w8xz<string>(ref textValues, bExclude);
                }
                else if (sFilterType.Equals(raldaDex.g[892], StringComparison.OrdinalIgnoreCase))
                {
                    valueKind = 2;
                    if (subsetRows == null)
                    {
                        numberValues = (double?[])table.Aej4qqy(columnIndex).Clone();
                    }
                    else
                    {
                        numberValues = table.Aewvy(columnIndex, subsetRows);
                    }
                    sortedOrder = Ae3k6w8xz<double?>(ref numberValues, bExclude);
                }
            }
            else if (columnType == 2)
            {
                valueKind = 2;
                if (subsetRows == null)
                {
                    // Type 2 columns read their numbers through Ae6j0k0w0k and Ae1qq2qB, while
                    // type 3 and the fourth value type of type 1 use Aej4qqy and Aewvy.
                    numberValues = (double?[])table.Ae6j0k0w0k(columnIndex).Clone();
                }
                else
                {
                    numberValues = table.Ae1qq2qB(columnIndex, subsetRows);
                }
                sortedOrder = Ae3k6w8xz<double?>(ref numberValues, bExclude);
            }
            else if (columnType == 3)
            {
                valueKind = 2;
                if (subsetRows == null)
                {
                    numberValues = (double?[])table.Aej4qqy(columnIndex).Clone();
                }
                else
                {
                    numberValues = table.Aewvy(columnIndex, subsetRows);
                }
                sortedOrder = Ae3k6w8xz<double?>(ref numberValues, bExclude);
            }
            else
            {
                // Any columnType other than 1, 2 or 3 is treated as text and compared with case,
                // since this path does no lowercasing.
                valueKind = 1;
                if (subsetRows == null)
                {
                    textValues = (string[])table.Ae6xqvZ(columnIndex).Clone();
                }
                else
                {
                    textValues = table.Ae6qvB3z(columnIndex, subsetRows);
                }
                sortedOrder = Ae3k6w8xz<string>(ref textValues, bExclude);
            }

            // strip out any same values (5.0)
            List<int> group = new List<int>();
            // After the sort, the chosen value array is in sorted order and sortedOrder[i] is the
            // position that value came from, so equal keys sit next to each other. Each position
            // either joins an open run, closes a run, or is added alone. Trace with subsetRows [4,
            // 9, 12] and text keys "b", "a", "b" ascending: the sorted values are "a", "b", "b"
            // and sortedOrder is [1, 0, 2], so row 9 is added at once and rows 4 and 12 form a run
            // for the next key.
            for (int i = 0; i < sortedOrder.Count; i++)
            {
                bool sameAsNext = false;
                if (i < sortedOrder.Count - 1)
                {
                    if (valueKind == 1)
                    {
                        // String == is an ordinal comparison, so only exactly equal texts (after
                        // any lowercasing above) form a run.
                        if (textValues[i] == textValues[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (valueKind == 2)
                    {
                        // Two null numbers are equal under the lifted ==, so rows without a value
                        // form one run, while a null and a number never do.
                        double? current = numberValues[i];
                        double? next = numberValues[i + 1];
                        if (current == next)
                        {
                            sameAsNext = true;
                        }
                    }
                    else if (valueKind == 4)
                    {
                        if (intValues[i] == intValues[i + 1])
                        {
                            sameAsNext = true;
                        }
                    }
                }

                // A position equal to the next one opens or extends the run. The last position
                // never compares forward, so it always closes whatever run is open.
                if (sameAsNext)
                {
                    // add to an open list
                    if (subsetRows == null)
                    {
                        // At the top level sortedOrder already holds table row numbers; inside a
                        // subset it holds positions that must be translated through subsetRows.
                        group.Add(sortedOrder[i]);
                    }
                    else
                    {
                        group.Add(subsetRows[sortedOrder[i]]);
                    }
                }
                else
                {
                    // A non-empty run means this position is the run's last member. It is added to
                    // the run, and the run is resolved by the next key before scanning continues,
                    // which keeps the run's rows at this point in the output.
                    if (group.Count > 0)
                    {
                        // add to an open list
                        if (subsetRows == null)
                        {
                            group.Add(sortedOrder[i]);
                        }
                        else
                        {
                            group.Add(subsetRows[sortedOrder[i]]);
                        }

                        // next filter
                        string error = Ae8k8jkX(filters, filterIndex + 1, group, table, ref resultRows);
                        // The first error from a deeper level is returned straight away, and later
                        // runs at this level are not processed.
                        if (!string.IsNullOrEmpty(error))
                        {
                            return error;
                        }

                        // restart
                        group = new List<int>();
                    }
                    else
                    {
                        // keep these points
                        if (subsetRows == null)
                        {
                            // A value that did not match the previous one and does not match the
                            // next needs no further keys, so it is appended directly.
                            resultRows.Add(sortedOrder[i]);
                        }
                        else
                        {
                            resultRows.Add(subsetRows[sortedOrder[i]]);
                        }
                    }
                }
            }

            return null;
        }

        // 20230115 - heap sort of the values, returning the original indexes in sorted order
        private List<int> Ae3k6w8xz<T>(ref T[] values, bool ascending)
        {
            // Heap sort on values in place that carries a parallel index array, so the caller
            // gets, for each sorted position, the position that value started at. With ascending
            // true the comparer builds a max-heap and values end up increasing; with false it
            // builds a min-heap and they end up decreasing. Nulls rank above everything in both
            // directions, so they end up last. Heap sort does not keep equal values in their
            // original order, which the row-number sort after the last key makes up for.
            int count = values.GetLength(0);

            int[] indexes = new int[count];
            for (int i = 0; i < count; i++)
            {
                indexes[i] = i;
            }

            // Builds the heap bottom-up from the last parent. With count 5, sifting starts at
            // index 1 and then 0, which covers every node that has a child (the children of 1 are
            // 3 and 4).
            for (int i = count / 2 - 1; i >= 0; i--)
            {
                Ae7jKW2w(i, count, ref values, ref indexes, ascending);
            }

            // After each swap the top-ranked value of the remaining heap sits at end, and only
            // positions before end are still treated as heap.
            for (int end = count - 1; end >= 1; end--)
            {
                AeXk6vK(0, end, ref values, ref indexes);
                Ae7jKW2w(0, end, ref values, ref indexes, ascending);
            }

            return indexes.ToList();
        }
        /// <summary>
        /// Sift-down of parent within the first size positions. The value moves down while the
        /// higher-ranked child ranks above it under AeXk5v0x, and values and indexes are swapped
        /// together. The children of position p are 2p + 1 and 2p + 2, so 0 has 1 and 2, and 1 has
        /// 3 and 4.
        /// </summary>
        private void Ae7jKW2w<T>(int parent, int size, ref T[] values, ref int[] indexes, bool ascending)
        {
            while (true)
            {
                try
                {
                    int left = parent * 2 + 1;
                    int right = left + 1;
                    if (left >= size)
                        break; // Исключаем случаи, когда нет потомков в принципе
                    int child;
                    if (right >= size) child = left; // Если правый потомок вне зоны видимости, тогда
                    else if (AeXk5v0x(values[right], values[left], ascending)) child = right; // выбираем левый или
                    else child = left; // правый потомок максимальный (или минимальный, если ascendingOrder == false)
                    if (AeXk5v0x(values[child], values[parent], ascending)) // Если потомок больше родителя, тогда
                    {
                        AeXk6vK(parent, child, ref values, ref indexes); // меняем их местами
                        parent = child; // и продолжаем просеивать дальше
                    }
                    else
                        break; // иначе, выходим из цикла
                }
                catch { }
            }
        }
        /// <summary>
        /// Returns true when first should rank above second in the heap: with ascending when first
        /// compares greater, otherwise when it compares smaller. A null first always ranks above
        /// and a null second never does, so nulls sink to the end of either order.
        /// Comparer&lt;T&gt;.Default uses the type's own ordering, which for strings is
        /// culture-sensitive.
        /// </summary>
        private bool AeXk5v0x<T>(T first, T second, bool ascending) // Компаратор элементов
        {
            if (first == null) return true;
            else if (second == null) return false;
            int result = Comparer<T>.Default.Compare(first, second);
            if (ascending)
            {
                if (result > 0) return true;
                else return false;
            }
            else
            {
                if (result < 0) return true;
                else return false;
            }
        }
        #endregion Methods:
        #region Send Mail:
        // static: Send Mail
        internal static async Task<string> AebyY(string accessToken, string fromAddress, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, System.Threading.CancellationTokenSource cts)
        {
            // cancel?
            if (cts.IsCancellationRequested)
            {
                // A source already cancelled returns null before anything is built or sent.
                return null;
            }

            // send: alt 2025.04.07
            try
            {
                // Builds the message with System.Net.Mail, turns it into MIME text with MimeKit
                // and posts that text with the access token through raldaDex.AeK6kvb. The result
                // is null when the reply does not start with '!', g[47] when cancelled during the
                // post, the '!' reply cut to 200 characters, or an '!Exception' text from the
                // catch.
                using var message = new System.Net.Mail.MailMessage();
                message.From = new System.Net.Mail.MailAddress(fromAddress);
                foreach (string address in recipients)
                {
                    // Blank or whitespace-only addresses are skipped. Every other address is added
                    // as given, and a malformed one throws and is reported by the catch.
                    if (!string.IsNullOrEmpty(address.Trim()))
                    {
                        message.To.Add(address);
                    }
                }

                if (!string.IsNullOrEmpty(bcc))
                {
                    message.Bcc.Add(bcc);
                }

                message.Subject = subject;
                message.Body = body;
                if (isHtml)
                {
                    message.IsBodyHtml = true;
                }
                // The attachment is always built, so a null or empty attachmentPath throws here
                // and the method returns the exception text without posting.
                System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(attachmentPath);
                System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = raldaDex.AeqgXk(attachmentPath);
                disposition.ModificationDate = raldaDex.Aeqy7kK(attachmentPath); ;
                disposition.ReadDate = raldaDex.Aeq3vk2b(attachmentPath);
                disposition.FileName = raldaDex.Ae6qGXV(attachmentPath);
                disposition.Size = raldaDex.Aexy0v6q(attachmentPath);
                disposition.DispositionType = "attachment";
                message.Attachments.Add(attachment);

                // mime:
                MimeKit.MimeMessage mime = MimeKit.MimeMessage.CreateFromMailMessage(message);

                // post:
                string content = raldaDex.g[893] + mime.ToString();
                string url = raldaDex.g[894];
                // ConfigureAwait(false) lets the rest of the method run off the calling context,
                // which is fine because it touches no UI state.
                string response = await raldaDex.AeK6kvb("POST", url, accessToken, null, raldaDex.g[895], content, true, 100, cts).ConfigureAwait(false);

                // cancel?
                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[47];
                }

                // 4.5 - amended to ! so logging does not consider as a cache
                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                    {
                        // Replies starting with '!' count as errors and are limited to 200
                        // characters; a 350-character reply returns its first 200.
                        if (response.Length > 200)
                        {
                            return response.Substring(0, 200);
                        }
                        return response;
                    }
                }

                return null;
            }
            catch (System.Exception ex)
            {
                // The leading '!' makes this text pass the failure test in Ae7kg0w.
                return "!Exception " + raldaDex.g[896] + raldaDex.MessageSeparator + ex?.Message;
            }
        }
        internal static async Task<string> AeqQ2k(string accessToken, string fromAddress, List<string> recipients, string bcc, string subject, string body, string attachmentPath, bool isHtml, System.Threading.CancellationTokenSource cts)
        {
            // cancel?
            if (cts.IsCancellationRequested)
            {
                // Sends the same kind of message as a JSON object with content type
                // application/json instead of MIME. The file is checked through raldaDex.Ae1kqq4j
                // first, and g[897] is returned without posting when that check fails.
                return null;
            }

            // send: alt 2025.04.07
            try
            {
                // file valid
                if (!raldaDex.Ae1kqq4j(attachmentPath))
                    return raldaDex.g[897];

                // convert attachment to base64 string:
                string base64 = Convert.ToBase64String(File.ReadAllBytes(attachmentPath));

                // new message
                System.Text.StringBuilder json = new System.Text.StringBuilder();
                // The JSON is assembled by hand. Subject, body and addresses go through
                // JsonEncodedText.Encode so quotes, backslashes and control characters are
                // escaped, while separators and closers come from raldaDex.g.
                json.Append("{\"message\": {");
                // A null subject is written as an empty string; the body is encoded as given.
                json.Append("\"subject\": \"").Append(System.Text.Json.JsonEncodedText.Encode(subject ?? string.Empty).ToString());
                json.Append("\", ");
                json.Append("\"body\": {");
                if (isHtml)
                {
                    json.Append("\"contentType\": \"html\",");
                }
                else
                {
                    json.Append("\"contentType\": \"text\",");
                }
                json.Append("\"content\": \"");
                json.Append(System.Text.Json.JsonEncodedText.Encode(body).ToString());
                json.Append("\"},");

                // to:
                json.Append("\"toRecipients\": [");
                // Empty addresses are skipped. Each kept address is written as an emailAddress
                // object followed by g[898], and g[899] closes the array.
                foreach (string address in recipients)
                {
                    if (!string.IsNullOrEmpty(address))
                    {
                        json.Append("{\"emailAddress\": {");
                        json.Append("\"address\": \"").Append(System.Text.Json.JsonEncodedText.Encode(address).ToString());
                        json.Append("\"}");
                        json.Append(raldaDex.g[898]);
                    }
                }
                json.Append(raldaDex.g[899]);

                // bcc:
                if (!string.IsNullOrEmpty(bcc))
                {
                    // The bcc array is written only when bcc is set, and it holds that single
                    // address.
                    json.Append("\"bccRecipients\": [");
                    json.Append("{\"emailAddress\": {");
                    json.Append("\"address\": \"").Append(System.Text.Json.JsonEncodedText.Encode(bcc).ToString());
                    json.Append("\"}");
                    json.Append('}');
                    json.Append(raldaDex.g[899]);
                }

                // attachment: 2024.10.27
                if (!string.IsNullOrEmpty(attachmentPath))
                {
                    // The file goes in as base64 contentBytes read fully into memory above, so the
                    // request grows by about four thirds of the file size; a 3 MB file adds about
                    // 4 MB.
                    json.Append("\"attachments\": [{");
                    json.Append("\"@odata.type\": \"#microsoft.graph.fileAttachment\",");
                    json.Append("\"name\": \"").Append(raldaDex.Ae6qGXV(attachmentPath));
                    json.Append("\",");

                    // 7.0.2 - determine file format
                    if (attachmentPath.ToLower().EndsWith(raldaDex.g[900]))
                    {
                        // Paths whose lowercased end matches g[900] are labelled as PDF, and every
                        // other file is labelled with the spreadsheet type.
                        json.Append("\"contentType\": \"application/pdf\",");
                    }
                    else
                    {
                        json.Append("\"contentType\": \"application/vnd.ms-excel\",");
                    }

                    json.Append("\"contentBytes\": \"").Append(base64);
                    json.Append('"');
                    json.Append(raldaDex.g[215]);
                }

                // close
                json.Append(raldaDex.g[218]);

                // post:
                string url = raldaDex.g[901];
                string response = await raldaDex.AeK6kvb("POST", url, accessToken, null, "application/json", json.ToString(), true, 100, cts).ConfigureAwait(false);

                // cancel?
                if (cts.IsCancellationRequested)
                {
                    return raldaDex.g[47];
                }

                // 4.5 - amended to ! so logging does not consider as a cache
                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                    {
                        if (response.Length > 200)
                        {
                            return response.Substring(0, 200);
                        }

                        return response;
                    }
                }

                return null;
            }
            catch (System.Exception ex)
            {
                return "!Exception " + raldaDex.g[902] + raldaDex.MessageSeparator + ex?.Message;
            }
        }
        /// <summary>
        /// Sends through an SMTP server with SmtpClient and returns null on success or an
        /// '!Exception' text on any failure, including cancellation through cts.Token. There is no
        /// early cancellation check, and every recipient is added as given.
        /// </summary>
        internal static async Task<string> Ae1byB(string host, string fromAddress, string subject, string body, string htmlFlag, string fromName, List<string> recipients, bool bccSender, string attachmentPath, string allowInvalidCertificateFlag, int port, string authentication, string userName, string password, System.Threading.CancellationTokenSource cts)
        {
            // err:
            string error = null;
            System.Net.Security.RemoteCertificateValidationCallback certificateCallback = null;

            try
            {
                using (var message = new System.Net.Mail.MailMessage())
                using (var client = new System.Net.Mail.SmtpClient(host))
                {
                    // fromName becomes the display name on the From address.
                    message.From = new System.Net.Mail.MailAddress(fromAddress, fromName);
                    foreach (var address in recipients)
                    {
                        message.To.Add(address);
                    }

                    // With bccSender set, the sender receives a blind copy of the message.
                    if (bccSender)
                        message.Bcc.Add(fromAddress);

                    message.Subject = subject;
                    message.Body = body;
                    // Only the exact lowercase text "true" turns on HTML, so "True" leaves the
                    // body as plain text; allowInvalidCertificateFlag is tested the same way.
                    if (htmlFlag == "true")
                        message.IsBodyHtml = true;

                    // As in AebyY the attachment is required, so a missing path throws and ends up
                    // in the returned error.
                    System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(attachmentPath);
                    System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
                    disposition.CreationDate = raldaDex.AeqgXk(attachmentPath);
                    disposition.ModificationDate = raldaDex.Aeqy7kK(attachmentPath); ;
                    disposition.ReadDate = raldaDex.Aeq3vk2b(attachmentPath);
                    disposition.FileName = raldaDex.Ae6qGXV(attachmentPath);
                    disposition.Size = raldaDex.Aexy0v6q(attachmentPath);
                    disposition.DispositionType = "attachment";
                    message.Attachments.Add(attachment);

                    client.Port = port;

                    // advanced settings
                    if (port > 25)
                    {
                        // Any port above 25 turns on SSL, as with 465 or 587; port 25 and below
                        // send without it.
                        client.EnableSsl = true;

                        // 2025.03.13 - new setting to allow local email server with invalid SSL certificate
                        if (allowInvalidCertificateFlag == "true")
                        {
                            // The callback passes when the validating sender is this client or
                            // when there are no policy errors. It is added to the process-wide
                            // ServicePointManager callback chain, so it applies to every
                            // connection validated while the send runs.
                            certificateCallback = (sender, certificate, chain, errors) =>
                            {
                                return ReferenceEquals(sender, client) || errors == System.Net.Security.SslPolicyErrors.None;
                            };
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += certificateCallback;
                        }
                    }

                    // authentication
                    if (!string.IsNullOrEmpty(authentication))
                    {
                        // Credentials are set whenever authentication is non-empty; the text of
                        // authentication is not otherwise read.
                        client.Credentials = new System.Net.NetworkCredential(userName, password);
                    }

                    // send
                    await client.SendMailAsync(message, cts.Token);
                }
            }
            catch (System.Exception ex)
            {
                error = "!Exception " + raldaDex.g[903] + ex?.Message;
            }
            finally
            {
                // Removing the callback in finally keeps it from outliving this send, whether the
                // send succeeded, failed or was cancelled.
                if (certificateCallback != null)
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback -= certificateCallback;
                }
            }

            return error;
        }
        #endregion Send Mail:

        /// <summary>
        /// This is to support Microsoft 365 Enterprise authentication using the RunQ() function.
        /// </summary>
        public string Ae5j9kq1g
        {
            get
            {
                // Prefers raldaDex.Ae6xbXg and falls back to raldaDex.AeK6j2gW only when the first
                // is null or empty.
                if (string.IsNullOrEmpty(raldaDex.Ae6xbXg))
                {
                    return raldaDex.AeK6j2gW;
                }
                else
                {
                    return raldaDex.Ae6xbXg;
                }
            }
        }

        /// <summary>
        /// This is to support Microsoft 365 Enterprise authentication for transfer protocols.
        /// </summary>
        public async Task<string> Aeqxbq(string Ae8v6z7g8b, System.Threading.CancellationTokenSource cts)
        {
            // cancel?
            if (cts.IsCancellationRequested)
            {
                // Both overloads return null when cancellation was already requested or Aej7vwX is
                // unset, and otherwise hand the call to Aej7vwX.AewvW.
                return null;
            }

            if (Aej7vwX == null)
            {
                return await Task.FromResult<string>(null);
            }

            return await Aej7vwX.AewvW(Ae8v6z7g8b, cts);
        }
        /// <summary>
        /// This is to support Microsoft 365 Enterprise authentication.
        /// </summary>
        public async Task<string> Aeqxbq(string Ae8v6z7g8b, string Ae8kZBw, System.Threading.CancellationTokenSource cts)
        {
            // cancel?
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (Aej7vwX == null)
            {
                return await Task.FromResult<string>(null);
            }

            // Ae8kZBw is passed on unchanged along with the same cancellation source.
            return await Aej7vwX.AewvW(Ae8v6z7g8b, Ae8kZBw, cts);
        }
        /// <summary>
        /// Rebuilds AeJWW with AeJgv3b first, followed by each name from Aej7vwX.Aeqqjg(). AeGZ
        /// keeps selectedName only when it is among those names and is cleared to null otherwise,
        /// so AeJgv3b alone is not accepted as a selection.
        /// </summary>
        internal void AeQ5kQ(string selectedName)
        {
            // track names
            AeJWW.Clear();
            AeJWW.Add(AeJgv3b);
            List<string> names = new List<string>();
            List<string> available = Aej7vwX.Aeqqjg();
            foreach (string name in available)
            {
                names.Add(name);
            }
            foreach (string name in names)
            {
                AeJWW.Add(name);
            }
            if (available.Contains(selectedName))
            {
                AeGZ = selectedName;
            }
            else
            {
                AeGZ = null;
            }
        }


        // methods: properties
        // 5.7.0.3 - added here to allow tied to RAM cache
        internal async void Ae9j0z()
        {
            // As async void this cannot be awaited by callers. The two refreshes run in sequence,
            // with AeByg(1) finishing before AeByg(2) starts, and an exception from either is
            // raised on the synchronization context instead of being returned.
            await AeByg(1);
            await AeByg(2);
        }
        /// <summary>
        /// Records the current user and the status address Ae0x3v8v on the first row of
        /// Aez.AeSyncfusionGridRows. It does so only when that row's AeJg6b7y equals AeKc.g[130]
        /// ignoring case, and otherwise returns without changes.
        /// </summary>
        internal async Task AeByg(object tag)
        {
            string cache = null;
            if (string.IsNullOrEmpty(cache))
            {
                string usr = Aej7vwX.Ae1jqB3g;
                string userKey = Aej7vwX.Ae8gkc3w ?? "";
                string url = Ae0x3v8v;
                System.Collections.Specialized.NameValueCollection query = null;
                // The address is split at '?', url keeps the part before it, and urlParts[1] is
                // parsed as a query by raldaDex.AeKZ1y3x.
                string[] urlParts = url.Split('?');
                if (urlParts.Length > 1)
                {
                    url = urlParts[0];
                    query = raldaDex.AeKZ1y3x(urlParts[1]);
                }
                string extension = null;
                if (query == null || query.Count == 0)
                {
                    if (url.EndsWith('/'))
                    {
                        url = url.Substring(0, url.Length - 1);
                    }
                    else
                    {
                        // test if last fragment is one of the recognized file extensions, then remove this before grouping
                        // this is to match the same way it will be logged
                        string lastSegment = urlParts[0];
                        int slash = lastSegment.LastIndexOf('/');
                        if (slash != -1)
                        {
                            lastSegment = lastSegment.Substring(slash + 1);
                        }
                        // Only a last segment with exactly one '.' is checked. "report.csv" splits
                        // into two parts, and if "csv" is in raldaDex.AeJzK5x then url loses
                        // ".csv" and extension keeps it; "report.v2.csv" has three parts and is
                        // left alone.
                        string[] nameParts = lastSegment.Split('.');
                        if (nameParts.Length == 2)
                        {
                            if (Array.IndexOf(raldaDex.AeJzK5x, nameParts[1].ToLower()) != -1)
                            {
                                int _index = url.LastIndexOf('.');
                                if (_index > -1)
                                {
                                    extension = url.Substring(_index, url.Length - _index);
                                    url = url.Substring(0, _index);
                                }
                            }
                        }
                    }
                }
                string hash = raldaDex.AeeEYeai(usr, userKey);

                Aez.AeJwkQ9v row = PririTia.Aez.AeSyncfusionGridRows[0];

                // Tag 1 reads AeJg6b7y with a soft cast, so a non-string value counts as empty.
                // Any other tag casts directly, which throws InvalidCastException for a non-string
                // value.
                if (tag is int && ((int)tag) == 1)
                {
                    string ky = row.AeJg6b7y as string ?? "";
                    if (string.Compare(AeKc.g[130], ky, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        return;
                    }
                }
                else
                {
                    string ky = (string)row.AeJg6b7y;
                    if (string.Compare(AeKc.g[130], ky, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        return;
                    }
                }
                row.AekQz1x = raldaDex.g[29];
                row.AeX5x = usr;
                row.AeGYXYyb = DateTime.Now;
                // The timestamp stays local time unless userKey is set, in which case it is
                // replaced by UTC and AeB8 is set.
                if (!string.IsNullOrEmpty(userKey))
                {
                    row.AeGYXYyb = DateTime.UtcNow;
                    row.AeB8 = true;
                }
                row.AeJ6l = raldaDex.g[29];
                row.AeKx3x = DateTime.Now;
                row.AewpLj = "";
                row.AewpLj = Ae0x3v8v;
            }
        }
        // 5.9.2.5 - 2022.05.12
        public bool AeQx8yk(object tag)
        {
            // Always returns true; tag is not read.
            return true;
        }
        // methods:
        // set warning message (software looks for !)
        internal void Ae7kg0w(string value)
        {
            // Stores the message in both Ae0x3v8v and AeYV before choosing a colour for AejW. The
            // tests run in order, so a message starting with '!' is a failure even if it also
            // equals AevX7q5g. Only failures and g[103] warnings go to raldaDex.usageLog, and a
            // null, empty or unmatched message gives Gainsboro.
            Ae0x3v8v = value;
            AeYV = value;
            if (string.IsNullOrEmpty(value))
            {
                // no message
                AejW = Brushes.Gainsboro;
            }
            else if (value.StartsWith(char.ToString('!')))
            {
                // fail
                AejW = Brushes.OrangeRed;
                raldaDex.usageLog.Add(value);
            }
            else if (value.StartsWith(raldaDex.g[103]))
            {
                // warning
                AejW = Brushes.LightBlue;
                raldaDex.usageLog.Add(value);
            }
            else if (value.Equals(AevX7q5g))
            {
                // pass
                AejW = Brushes.Gold;
            }
            else
            {
                AejW = Brushes.Gainsboro;
            }
        }



        // 6.0.0.2 - amended RTC
        private async Task Ae6q3kj(System.Threading.CancellationTokenSource cts)
        {
            // Attachment route for slot g[777]. It does nothing unless Aege is an aeRTCAttachment;
            // otherwise it clears the slot first, so a later failed check leaves the slot empty
            // instead of holding old content.
            aeRTCAttachment attachment = Aege as aeRTCAttachment;
            if (attachment == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);

            // mode:
            string mode = attachment.Ae7ujq.Ae3xba;
            // The attachment's mode decides what is stored: for g[402] the resolved location
            // string, for g[778] a DataTable from Aed5w7, and for g[288] the table in Ae4q8t. An
            // unknown mode or a null table leaves the slot cleared.
            if (mode == AeKc.g[402])
            {
                string location = attachment.Aevg;
                // The location is passed through raldaDex.Ae9gkw3AeVksJ before it is checked, and
                // an invalid result ends the method with the slot empty.
                location = raldaDex.Ae9gkw3AeVksJ(location, cts);

                // check is valid URL
                if (!raldaDex.Ae2bV3w(location, out bool isValid, out _))
                    return;

                // determine file or URI
                bool isFile = !string.IsNullOrEmpty(raldaDex.Aeqqixq(location));
                // Files and URIs are stored the same way, as the location string.
                if (!isFile)
                {
                    // URI
                    await RouteData.Ae0x9vy(AeKc.g[777], location);
                }
                else
                {
                    // actual file
                    await RouteData.Ae0x9vy(AeKc.g[777], location);
                }
            }
            else if (mode == AeKc.g[778])
            {
                System.Data.DataTable? dataTable = attachment.Aed5w7();
                if (dataTable != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
                }
            }
            else if (mode == AeKc.g[288])
            {
                aeTable? table = attachment.Ae4q8t;
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                }
            }
        }
        /// <summary>
        /// Same routing as Ae6q3kj, but into slot g[780].
        /// </summary>
        private async Task Aeq8q3b(System.Threading.CancellationTokenSource cts)
        {
            aeRTCAttachment attachment = Aege as aeRTCAttachment;
            if (attachment == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[780]);

            // mode:
            string mode = attachment.Ae7ujq.Ae3xba;
            if (mode == AeKc.g[402])
            {
                string location = attachment.Aevg;
                location = raldaDex.Ae9gkw3AeVksJ(location, cts);

                // check is valid URL
                if (!raldaDex.Ae2bV3w(location, out bool isValid, out _))
                    return;

                // determine file or URI
                bool isFile = !string.IsNullOrEmpty(raldaDex.Aeqqixq(location));
                if (!isFile)
                {
                    // URI
                    await RouteData.Ae0x9vy(AeKc.g[780], location);
                    string content = await RouteData.AeV2s1(AeKc.g[780]);
                }
                else
                {
                    // actual file
                    await RouteData.Ae0x9vy(AeKc.g[780], location);
                }
            }
            else if (mode == AeKc.g[778])
            {
                System.Data.DataTable? dataTable = attachment.Aed5w7();
                if (dataTable != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[780], dataTable);
                }
            }
            else if (mode == AeKc.g[288])
            {
                aeTable? table = attachment.Ae4q8t;
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[780], table);
                }
            }
        }

        // methods:
        private void Ae0j()
        {
            // Clears the selection only on items whose index is below Ae3y1zK, so items from
            // Ae3y1zK onward keep their state.
            try
            {
                // deselect all items
                for (int i = 0; i < AeQZq0j.Count; i++)
                {
                    if (AeQZq0j[i].IsSelected && i < Ae3y1zK)
                    {
                        AeQZq0j[i].IsSelected = false;
                    }
                }
            }
            catch { }
        }

        // 6.0.0.5 - added
        private async Task Aeq0q8v(System.Threading.CancellationTokenSource cts)
        {
            // init
            aeRTCChart chart = Aege as aeRTCChart;
            // Chart route for slot g[777]. It returns unless Aege is an aeRTCChart, and clears the
            // slot before building content, so a chart that produces nothing leaves the slot
            // empty.
            if (chart == null)
                return;

            // 7.0.2
            string chartValue = chart.Ae3xba;
            string key = null;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);

            // 2025.02.22 - altered to check can even process before streaming to RouteData
            string content = null;

            // attachment: cannot encrypt
            string source = chart.AefzUdf;
            key = chart.AeJjvs;
            // With a source set, content comes from Ae7qyv5k(source, key) and falls back to the
            // plain Ae7qyv5k(cts) when that result is empty or is not a "data:" URI. Without a
            // source only the plain form is used.
            if (!string.IsNullOrEmpty(source))
            {
                content = await chart.Ae7qyv5k(source, key, cts);
                if (string.IsNullOrEmpty(content) || !(content.StartsWith("data:")))
                {
                    content = await chart.Ae7qyv5k(cts);
                }
            }
            else
            {
                content = await chart.Ae7qyv5k(cts);
            }

            // do not proceed
            if (string.IsNullOrEmpty(content))
                return;

            // A non-empty chartValue is stored as the slot value. The content is written beside it
            // only when chart.AeHHey.AeJjvs equals AeKc.g[197] and a key exists; otherwise the
            // rendered content is not written.
            if (!string.IsNullOrEmpty(chartValue))
            {
                if (chart.AeHHey.AeJjvs == AeKc.g[197] && key != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], chartValue);
  
                    // 2025.06.10 - fix: send attachments optionally
                    string attachments = await chart.AeJ1u9(AeKc.g[777], cts);
                    // Empty attachments from AeJ1u9 are passed as "", so AesyB3 always receives a
                    // string.
                    if (string.IsNullOrEmpty(attachments))
                    {
                        // write
                        await RouteData.AesyB3(AeKc.g[777], content, key, "");
                    }
                    else
                    {
                        // write
                        await RouteData.AesyB3(AeKc.g[777], content, key, attachments);
                    }
                }
                else
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], chartValue);
                }
            }
            // write
            else if (chart.AeHHey.AeJjvs == AeKc.g[197] && key != null)
            {
                // Without chartValue the content itself is written, with the key when the same
                // condition holds and without a key otherwise.
                await RouteData.AesyB3(AeKc.g[777], content, key, "");
            }
            else
            {
                await RouteData.AesyB3(AeKc.g[777], content, "");
            }
        }

        // 7.0.2
        private async Task AeYX(System.Threading.CancellationTokenSource cts)
        {
            // init
            aeRTCChart chart = Aege as aeRTCChart;
            // Stores the chart object itself in slot g[777] after clearing it, with no rendering
            // step.
            if (chart == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            
            // 2025.02.04 - add object to route data
            await RouteData.Ae0x9vy(AeKc.g[777], chart);
        }
        private async Task Ae0yK(System.Threading.CancellationTokenSource cts)
        {
            // 6.2.9.8 - always render
            aeRTCText text = Aege as aeRTCText;
            // Text route: clears both slots, then stores the control's AeJjvs name in g[777] and
            // its text content in g[780].
            if (text == null)
                return;
            string name = text.AeJjvs;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aevr(AeKc.g[780]);

            // 3.1
            string content = null;
            // Content prefers Aege.AeHHey.Ae07qkb.Ae6tj3ad, resolved through
            // raldaDex.Ae9gkw3AeVksJ, and falls back to text.Ae0kpd5 only when that value is null,
            // so an empty string there still wins over the fallback.
            if (Aege.AeHHey.Ae07qkb.Ae6tj3ad != null)
            {
                content = raldaDex.Ae9gkw3AeVksJ(Aege.AeHHey.Ae07qkb.Ae6tj3ad, cts);
            }
            else
            {
                content = text.Ae0kpd5(cts);
            }

            await RouteData.Ae0x9vy(AeKc.g[777], name);
            await RouteData.Ae0x9vy(AeKc.g[780], content);
        }

        // 7.0.2
        private async Task Ae6wg(System.Threading.CancellationTokenSource cts)
        {
            // Table route without formatted text. It clears g[777], stores the AeWsnA and AecrgX5
            // values under g[149] and g[148] through Aev9, then stores a DataTable from Ae7bx2g
            // or, when that is null, the aeTable from Ae9m. Ae2xW and AeKv run the same steps.
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            // The g[149] and g[148] entries are written before any data is read, so they are set
            // even when neither table is available.
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());
            
            // 2025.02.04 - RAM data save as object (2025.02.09 - bugfix)
            System.Data.DataTable? dataTable = await Ae7bx2g(cts);
            if (dataTable != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
            }
            else
            {
                aeTable? table = await Ae9m(cts);
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                }
            }
        }

        // 6.0.0.5 - amended RTC
        private async Task Aev1v(System.Threading.CancellationTokenSource cts)
        {
            // Same as Ae6wg, but it also clears g[780] and stores a text form of whichever table
            // was stored. Ae4v5k runs the same steps.
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aevr(AeKc.g[780]);
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());
            
            // 2025.02.04 - RAM data save as object (2025.02.09 - bugfix)
            System.Data.DataTable? dataTable = await Ae7bx2g(cts);
            if (dataTable != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
                
                // formatted:
                string? formatted;
                // AeP1 gets false when AewAe6yb() equals raldaDex.Ae0uzc, and true for every other
                // value.
                if (tableControl.AewAe6yb() == raldaDex.Ae0uzc)
                    formatted = dataTable.AeP1(false);
                else
                    formatted = dataTable.AeP1(true);
                
                await RouteData.Ae0x9vy(AeKc.g[780], formatted);
            }
            else
            {
                aeTable? table = await Ae9m(cts);
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                    
                    // formatted:
                    string? formatted;
                    if (tableControl.AewAe6yb() == raldaDex.Ae0uzc)
                        formatted = table.AeP1(false);
                    else
                        formatted = table.AeP1(true);
                    
                    await RouteData.Ae0x9vy(AeKc.g[780], formatted);
                }
            }
        }
        internal async Task AeVb(System.Threading.CancellationTokenSource cts)
        {
            // Like Aev1v, but it reads only the aeTable from Ae9m and never the DataTable from
            // Ae7bx2g; when Ae9m gives null, both slots stay cleared.
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aevr(AeKc.g[780]);
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());
            
            aeTable? table = await Ae9m(cts);
            if (table != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], table);

                // formatted:
                string? formatted;
                if (tableControl.AewAe6yb() == raldaDex.Ae0uzc)
                    formatted = table.AeP1(false);
                else
                    formatted = table.AeP1(true);
                
                await RouteData.Ae0x9vy(AeKc.g[780], formatted);
            }
        }

        // 7.0.2.1 - altered with regards for override sheet in RTC, plus datatable version in similar way
        private async Task Ae2xW(System.Threading.CancellationTokenSource cts)
        {
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());
            
            // 2025.02.04 - RAM data save as object (2025.02.09 - bugfix)
            System.Data.DataTable? dataTable = await Ae7bx2g(cts);
            // Ae9m is awaited only when Ae7bx2g returns null, so at most one table is stored in
            // g[777].
            if (dataTable != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
            }
            else
            {
                aeTable? table = await Ae9m(cts);
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                }
            }
        }
        private async Task Ae4v5k(System.Threading.CancellationTokenSource cts)
        {
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aevr(AeKc.g[780]);
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());

            // 2025.02.04 - RAM data save as object (2025.02.09 - bugfix)
            System.Data.DataTable? dataTable = await Ae7bx2g(cts);
            // The formatted text in g[780] always comes from the same table that was stored in
            // g[777].
            if (dataTable != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
                
                // formatted:
                string? formatted;
                if (tableControl.AewAe6yb() == raldaDex.Ae0uzc)
                    formatted = dataTable.AeP1(false);
                else
                    formatted = dataTable.AeP1(true);
                
                await RouteData.Ae0x9vy(AeKc.g[780], formatted);
            }
            else
            {
                aeTable? table = await Ae9m(cts);
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                    
                    // formatted:
                    string? formatted;
                    if (tableControl.AewAe6yb() == raldaDex.Ae0uzc)
                        formatted = table.AeP1(false);
                    else
                        formatted = table.AeP1(true);
                    
                    await RouteData.Ae0x9vy(AeKc.g[780], formatted);
                }
            }
        }

        private async Task AeKv(System.Threading.CancellationTokenSource cts)
        {
            aeRTCTable tableControl = Aege as aeRTCTable;
            if (tableControl == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);
            await RouteData.Aev9(AeKc.g[149], tableControl.AeWsnA());
            await RouteData.Aev9(AeKc.g[148], tableControl.AecrgX5());
            
            // 2025.02.04 - RAM data save as object (2025.02.09 - bugfix)
            System.Data.DataTable? dataTable = await Ae7bx2g(cts);
            if (dataTable != null)
            {
                await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
            }
            else
            {
                aeTable? table = await Ae9m(cts);
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                }
            }
        }

        // 6.0.0.2 - amended RTC
        private async Task Ae6qQy(System.Threading.CancellationTokenSource cts)
        {
            // Attachment route like Ae6q3kj, except that the DataTable comes from Aedwo(true) and
            // the table from Aeijk() instead of from Aed5w7 and Ae4q8t.
            aeRTCAttachment attachment = Aege as aeRTCAttachment;
            if (attachment == null)
                return;

            // clear:
            await RouteData.Aevr(AeKc.g[777]);

            // mode:
            string mode = attachment.Ae7ujq.Ae3xba;
            if (mode == AeKc.g[402])
            {
                string location = attachment.Aevg;
                location = raldaDex.Ae9gkw3AeVksJ(location, cts);

                // check is valid URL
                if (!raldaDex.Ae2bV3w(location, out bool isValid, out _))
                    return;

                // determine file or URI
                bool isFile = !string.IsNullOrEmpty(raldaDex.Aeqqixq(location));
                if (!isFile)
                {
                    // URI
                    await RouteData.Ae0x9vy(AeKc.g[777], location);
                }
                else
                {
                    // actual file
                    await RouteData.Ae0x9vy(AeKc.g[777], location);
                }
            }
            else if (mode == AeKc.g[778])
            {
                // allow Blob or URI
                System.Data.DataTable? dataTable = attachment.Aedwo(true);
                if (dataTable != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], dataTable);
                }
            }
            else if (mode == AeKc.g[288])
            {
                aeTable? table = attachment.Aeijk();
                if (table != null)
                {
                    await RouteData.Ae0x9vy(AeKc.g[777], table);
                }
            }
        }

        // methods:
        internal void Aey7j()
        {
            // Rebuilds AeQZq0j from scratch with one unselected item per entry of Ae2jWzz. Each
            // item is named after the entry's first element with a leading "FUNCTION " removed
            // regardless of case, so "function Totals" becomes "Totals". An exception ends the
            // rebuild, keeping only the items added so far.
            try
            {
                // clear
                AeQZq0j.Clear();

                // track items
                for (int i = 0; i < Ae2jWzz.Count; i++)
                {
                    // 8.0.2 - fix to get actual name in functions
                    string ufunction = Ae2jWzz[i][0];
                    if (ufunction.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        ufunction = ufunction.Substring("FUNCTION ".Length);
                    }

                    AeQZq0j.Add(new Ae3x7zjZ(ufunction, false, raldaDex.g[107]));
                }

                // unselect
                if (AeQZq0j.Count > 0)
                    AeQZq0j[0].IsSelected = false;
            }
            catch { }
        }
        /// <summary>
        /// Brings AeQZq0j in line with Ae2jWzz, keeping existing items where it can so their
        /// selection state survives. With more items than entries the list is cleared and rebuilt
        /// in full; otherwise items are renamed in place and missing ones appended. With 2 items
        /// and 3 entries, the first two may be renamed and a third is added; with 3 items and 2
        /// entries, both are recreated unselected.
        /// </summary>
        internal void AeX()
        {
            try
            {
                // removed items?
                if (AeQZq0j.Count > Ae2jWzz.Count)
                {
                    AeQZq0j.Clear();
                }

                // track items
                for (int i = 0; i < Ae2jWzz.Count; i++)
                {
                    string ufunction = Ae2jWzz[i][0];
                    if (ufunction.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                    {
                        ufunction = ufunction.Substring("FUNCTION ".Length);
                    }

                    // add new
                    if (AeQZq0j.Count <= i)
                    {
                        AeQZq0j.Add(new Ae3x7zjZ(ufunction, false, raldaDex.g[107]));
                    }
                    else
                    {
                        // rename event
                        if (AeQZq0j[i].Name != ufunction)
                        {
                            AeQZq0j[i].Name = ufunction;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Clears the selection on every item, not only those below Ae3y1zK as Ae0j does, then
        /// calls Aez(). That call sits outside the try, so an exception from it reaches the caller.
        /// </summary>
        internal void AeQ8z()
        {
            try
            {
                for (int i = 0; i < AeQZq0j.Count; i++)
                {
                    if (AeQZq0j[i].IsSelected)
                    {
                        AeQZq0j[i].IsSelected = false;
                    }
                }
            }
            catch { }
            Aez();
        }
    }

}
