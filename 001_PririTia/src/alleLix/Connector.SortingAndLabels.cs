/*
 * Orders the rows of a DataFrame by a list of columns, and also supplies two lookup tables and a
 * routine that turns settings into date strings. ProcessSortCriteria sorts the rows on one column
 * using the heap sort in SortIndices, Heapify and ComesBefore, then walks the rows in sorted
 * order. A row whose value is unique is appended straight to the caller's newIdx list. Each run of
 * tied rows is handed back to ProcessSortCriteria to be sorted by the next column, so newIdx fills
 * up in final order across the recursion. GetTypeLabels and GetCountryLabels build fresh string
 * dictionaries from raldaDex.g entries. ResolveDatesAsync awaits one ResolveDateAsync call per
 * value in turn, and ResolveDateAsync picks a date string from Pane settings: a fixed value, a
 * relative-date keyword measured from a report date, or a custom text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ExcelDna.Integration;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace PririTia.alleLix
{
    internal partial class Connector
    {
        /// <summary>
        /// Appends row indices to newIdx in the order set by sortColumns, starting at position col
        /// of that list. oldIdx holds the row indices to sort, or null to sort every row of dt.
        /// Sorted positions are mapped back through oldIdx, so newIdx receives row indices of dt
        /// itself. newIdx is shared by every recursion level and is only appended to, so the caller
        /// passes an empty list and reads it after the top-level call returns.
        /// </summary>
        static string ProcessSortCriteria(List<int> oldIdx, DataFrame dt, ref List<int> newIdx, int col,
            List<int> sortColumns, Dictionary<int, bool> sortAscending)
        {
            // Past the last sort column there is nothing to sort by, so the method returns and
            // leaves newIdx unchanged.
            if (col > sortColumns.Count - 1)
            {
                return null;
            }
            int column = sortColumns[col];
            // A column missing from sortAscending sorts with asc false. See SortIndices for which
            // direction each flag value gives.
            var asc = false;
            if (sortAscending.ContainsKey(column))
            {
                asc = sortAscending[column];
            }
            // A sort column index beyond the frame's columns ends this level without appending any
            // rows.
            if (column >= dt.ColumnNames.Count)
            {
                return null;
            }
            // The column type picks the array the values go into. Type 1 and any unlisted type go
            // to the string array vv, and types 2 and 3 go to the nullable double array vs.
            // toSortType records which of the two arrays the tie check below must read.
            var columnType = dt.GetColumnType(column);

            var srt = new List<int>();

            var vv = new string[0];
            var vd = new int[0];
            var vs = new double?[0];

            var toSortType = 0;
            if (columnType == 1)
            {
                toSortType = 1;
                // For the one column whose label matches this entry, values are replaced by
                // substitute sort keys before sorting, so that column follows the order of the
                // keys rather than its raw text. Values without an entry, and nulls, sort
                // unchanged.
                if (dt.GetColumnLabel(column) == raldaDex.g[1827])
                {
                    // The collection calls Add, which throws on a duplicate key, so the seven keys
                    // must stay distinct.
                    var customSortOrders = new Dictionary<string, string>();
                    customSortOrders.Add(raldaDex.g[1828], raldaDex.g[652]);
                    customSortOrders.Add(raldaDex.g[1829], raldaDex.g[1830]);
                    customSortOrders.Add(raldaDex.g[1831], raldaDex.g[1832]);
                    customSortOrders.Add(raldaDex.g[1833], raldaDex.g[1834]);
                    customSortOrders.Add(raldaDex.g[1835], raldaDex.g[1836]);
                    customSortOrders.Add(raldaDex.g[1837], raldaDex.g[1838]);
                    customSortOrders.Add(raldaDex.g[1839], raldaDex.g[1840]);
                    // With no oldIdx the whole column is read by row position, so vv[i] lines up
                    // with row i of dt.
                    if (oldIdx == null)
                    {
                        vv = new string[dt.RowCount];
                        for (int i = 0; i < dt.RowCount; i++)
                        {
                            var v = dt.AekqZX[column][i];
                            if (v != null && customSortOrders.ContainsKey(v))
                            {
                                vv[i] = customSortOrders[v];
                            }
                            else
                            {
                                vv[i] = v;
                            }
                        }
                    }
                    else
                    {
                        // Here vv[i] lines up with oldIdx[i], and the mapped keys overwrite the
                        // fetched values in place.
                        vv = dt.GetTextColumnRows(column, oldIdx);
                        for (int i = 0; i < vv.Count(); i++)
                        {
                            var v = vv[i];
                            if (v != null && customSortOrders.ContainsKey(v))
                            {
                                vv[i] = customSortOrders[v];
                            }
                        }
                    }
                }
                else
                {
                    if (oldIdx == null)
                    {
                        vv = (string[])dt.GetTextColumn(column).ToArray().Clone();
                    }
                    else
                    {
                        vv = dt.GetTextColumnRows(column, oldIdx);
                    }
                }
                // vv is passed by ref. The tie scan below reads vv[i] and vv[i + 1] as neighbours
                // in sorted order next to srt[i], so it relies on SortIndices leaving vv reordered
                // to match srt.
                srt = SortIndices(ref vv, asc);
            }
            else if (columnType == 2)
            {
                toSortType = 2;
                if (oldIdx == null)
                {
                    vs = (double?[])dt.GetNumberColumn(column).ToArray().Clone();
                }
                else
                {
                    vs = dt.GetNumberColumnRows(column, oldIdx);
                }
                srt = SortIndices(ref vs, asc);
            }
            else if (columnType == 3)
            {
                toSortType = 2;
                if (oldIdx == null)
                {
                    // Type 3 is sorted as numbers. ColumnAsNumbers converts the column so it can
                    // share the double path and the tie check with type 2.
                    vs = (double?[])dt.ColumnAsNumbers(column).ToArray().Clone();
                }
                else
                {
                    vs = dt.ColumnRowsAsNumbers(column, oldIdx);
                }
                srt = SortIndices(ref vs, asc);
            }
            else
            {
                toSortType = 1;
                if (oldIdx == null)
                {
                    vv = (string[])dt.GetTextColumn(column).ToArray().Clone();
                }
                else
                {
                    vv = dt.GetTextColumnRows(column, oldIdx);
                }
                srt = SortIndices(ref vv, asc);
            }

            // p collects one run of tied rows, already mapped to dt row indices. Example: sorted
            // values A, B, B, C with srt 2, 0, 3, 1 and no oldIdx give newIdx 2, then the run 0, 3
            // (sorted by the next column or appended as is), then 1.
            var p = new List<int>();
            for (int i = 0; i < srt.Count; i++)
            {
                var isEqual = false;
                // The last position has no neighbour, so it never counts as equal and it closes
                // any open run.
                if (i < srt.Count - 1)
                {
                    if (toSortType == 1)
                    {
                        if (vv[i] == vv[i + 1])
                        {
                            isEqual = true;
                        }
                    }
                    else if (toSortType == 2)
                    {
                        if (vs[i] == vs[i + 1])
                        {
                            isEqual = true;
                        }
                    }
                    else if (toSortType == 4)
                    {
                        if (vd[i] == vd[i + 1])
                        {
                            isEqual = true;
                        }
                    }
                }
                // A value equal to the next one opens or extends the run. Its row is held back
                // instead of being appended.
                if (isEqual)
                {
                    if (oldIdx == null)
                    {
                        p.Add(srt[i]);
                    }
                    else
                    {
                        // With oldIdx set, srt positions refer to the fetched subset, so
                        // oldIdx[srt[i]] turns them back into dt row indices.
                        p.Add(oldIdx[srt[i]]);
                    }
                }
                else if (p.Count > 0)
                {
                    // The first value that differs from the next one while a run is open is the
                    // run's last member, so it joins p before the run is settled.
                    if (oldIdx == null)
                    {
                        p.Add(srt[i]);
                    }
                    else
                    {
                        p.Add(oldIdx[srt[i]]);
                    }
                    // If there is a further sort column, the run is ordered by it recursively,
                    // with p as that level's oldIdx. On the last column the tied rows keep the
                    // order the heap sort left them in.
                    if (col < sortColumns.Count - 1)
                    {
                        var res = ProcessSortCriteria(p, dt, ref newIdx, col + 1, sortColumns, sortAscending);
                        // A non-empty string from a deeper level stops this walk and is passed up
                        // unchanged.
                        if (!string.IsNullOrEmpty(res))
                        {
                            return res;
                        }
                    }
                    else
                    {
                        foreach (var x in p)
                        {
                            newIdx.Add(x);
                        }
                    }
                    p = new List<int>();
                }
                else
                {
                    // A value with no equal neighbour and no open run is a group of one, so its
                    // row is final and goes straight to newIdx.
                    if (oldIdx == null)
                    {
                        newIdx.Add(srt[i]);
                    }
                    else
                    {
                        newIdx.Add(oldIdx[srt[i]]);
                    }
                }
            }
            // Reaching the end returns null, which callers read as no stop signal.
            return null;
        }

        /// <summary>
        /// Sorts the array provided, and returns the array of sorted indices.
        /// </summary>
        static List<int> SortIndices<T>(ref T[] arr, bool desc)
        {
            // Heap sort over arr that moves the index array s in step with it, so s[k] ends up
            // holding the original position of the value at sorted position k. The heap root is
            // the element that ComesBefore ranks first, and each pass moves the root to the back.
            // So with desc true the result is ascending, with desc false it is descending, and
            // nulls end up last either way. Example: arr 3, 1, 2 with desc true becomes 1, 2, 3
            // and returns 1, 2, 0.
            int n = arr.GetLength(0); // length of arr

            int[] s = new int[n]; // array of indices

            for (int i = 0; i < n; i++)
            {
                s[i] = i;
            }

            // Build max heap
            for (int i = n / 2 - 1; i >= 0; i--)
            {
                // Starts at the last parent node, n / 2 - 1, and works back to the root, so every
                // subtree is already a heap before its parent is sifted. When n is below 2,
                // neither loop runs and s stays in its starting order.
                Heapify(i, n, ref arr, ref s, desc);
            }

            // One by one extract elements from heap
            for (int i = n - 1; i >= 1; i--)
            {
                // Move current root to end
                Aex7vwy(0, i, ref arr, ref s);

                // call max heapify on the reduced heap
                Heapify(0, i, ref arr, ref s, desc);
            }

            // s is returned as a list, and arr is left holding the values in that same sorted
            // order.
            return s.ToList();
        }
        /// <summary>
        /// Sifts the element at actualRoot down within the first n positions. It swaps the element
        /// with whichever child ComesBefore ranks first, until neither child outranks it. Positions
        /// from n onward are already placed and are not touched. Aex7vwy is given both arrays at
        /// every swap, so indices stay paired with their values.
        /// </summary>
        static void Heapify<T>(int actualRoot, int n, ref T[] arr, ref int[] s, bool desc) // To heapify a subtree rooted with node i which is an index in arr[].
        {
            int largest;
            int left = 2 * actualRoot + 1; // left = 2*i + 1
            int right = left + 1; // right = 2*i + 2
            while (left < n)
            {
                try
                {
                    // With only a left child in range, that child is the candidate. Otherwise the
                    // right child wins only when it strictly comes before the left, so ties favour
                    // the left.
                    if (right >= n)
                    {
                        largest = left;
                    }
                    else if (ComesBefore(arr[right], arr[left], desc))
                    {
                        largest = right;
                    }
                    else
                    {
                        largest = left;
                    }

                    // If child is larger than actual root
                    if (ComesBefore(arr[largest], arr[actualRoot], desc))
                    {
                        // swap actual root with child
                        Aex7vwy(actualRoot, largest, ref arr, ref s);

                        // Check subsequent children
                        actualRoot = largest;
                        // Child positions are recomputed from the new root, so the loop keeps
                        // sifting down one level at a time until it breaks or runs past n.
                        left = 2 * largest + 1;
                        right = left + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {}
            }
        }
        /// <summary>
        /// Ranks c against v for the heap: true means c belongs nearer the root. A null c outranks
        /// everything, including another null, and any non-null c outranks a null v. So nulls rise
        /// to the root and are moved to the back first.
        /// </summary>
        static bool ComesBefore<T>(T c, T v, bool desc)
        {
            if (c == null)
            {
                return true;
            }
            if (v == null)
            {
                return false;
            }
            // Comparer<T>.Default uses the type's own ordering. For strings that is the current
            // culture's comparison, so text order can differ from ordinal order.
            var compareValue = Comparer<T>.Default.Compare(c, v);
            // With desc true a larger c ranks first, which builds a max-heap; otherwise a smaller
            // c ranks first. Equal values return false in both cases, so equal children, or a
            // child equal to its parent, cause no swap.
            if (desc)
            {
                if (compareValue > 0)
                {
                    return true;
                }
                return false;
            }
            if (compareValue < 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a new dictionary of 29 pairs from raldaDex.g on each call, so callers can change
        /// the result without affecting later calls. The initializer calls Add, which throws if two
        /// entries share a key.
        /// </summary>
        internal Dictionary<string, string> GetTypeLabels()
        {
            return new Dictionary<string, string>()
            {
                { raldaDex.g[4364],raldaDex.g[4365]},
            { raldaDex.g[4366],raldaDex.g[4367]},
            { raldaDex.g[4368],raldaDex.g[4369]},
            { raldaDex.g[4370],raldaDex.g[4371]},
            { raldaDex.g[4372],raldaDex.g[4373]},
            { raldaDex.g[4374],raldaDex.g[4375]},
            { raldaDex.g[4376],raldaDex.g[4377]},
            { raldaDex.g[4378],raldaDex.g[4379]},
            { raldaDex.g[4380],raldaDex.g[4381]},
            { raldaDex.g[4382],raldaDex.g[4383]},
            { raldaDex.g[4384],raldaDex.g[4385]},
            { raldaDex.g[4386],raldaDex.g[4387]},
            { raldaDex.g[4388],raldaDex.g[4389]},
            { raldaDex.g[4390],raldaDex.g[4391]},
            { raldaDex.g[4392],raldaDex.g[4393]},
            { raldaDex.g[4394],raldaDex.g[4395]},
            { raldaDex.g[4396],raldaDex.g[4397]},
            { raldaDex.g[4398],raldaDex.g[4399]},
            { raldaDex.g[4400],raldaDex.g[4401]},
            { raldaDex.g[4402],raldaDex.g[4403]},
            { raldaDex.g[4404],raldaDex.g[4405]},
            { raldaDex.g[4406],raldaDex.g[4407]},
            { raldaDex.g[4408],raldaDex.g[4409]},
            { raldaDex.g[4410],raldaDex.g[4411]},
            { raldaDex.g[4412],raldaDex.g[4413]},
{ raldaDex.g[4414],raldaDex.g[4415]},
            { raldaDex.g[4416],raldaDex.g[4417]},
            { raldaDex.g[4418],raldaDex.g[4419]},
            { raldaDex.g[4420],raldaDex.g[4421]},

            };
        }
        /// <summary>
        /// Same pattern as GetTypeLabels with a longer table: a fresh dictionary on each call. Keys
        /// mostly run through one range of raldaDex.g indices, one key (raldaDex.g[3238]) lies
        /// outside that range, and most values come from a separate range. Because the initializer
        /// uses Add, a repeated key would throw when the method runs, not when it compiles.
        /// </summary>
        internal Dictionary<string, string> GetCountryLabels()
        {
            return new Dictionary<string, string>()
            {
                { raldaDex.g[4422], raldaDex.g[1554]},
            { raldaDex.g[4423], raldaDex.g[4424]},
            { raldaDex.g[4425], raldaDex.g[1555]},
            { raldaDex.g[4426], raldaDex.g[1556]},
            { raldaDex.g[4427], raldaDex.g[1557]},
            { raldaDex.g[4428], raldaDex.g[1558]},
            { raldaDex.g[4429], raldaDex.g[1559]},
            { raldaDex.g[4430], raldaDex.g[1560]},
            { raldaDex.g[4431], raldaDex.g[1561]},
            { raldaDex.g[4432], raldaDex.g[4433]},
{ raldaDex.g[4434], raldaDex.g[1563]},
            { raldaDex.g[4435], raldaDex.g[1564]},
            { raldaDex.g[4436], raldaDex.g[1565]},
            { raldaDex.g[4437], raldaDex.g[1566]},
            { raldaDex.g[4438], raldaDex.g[1567]},
            { raldaDex.g[4439], raldaDex.g[1568]},
            { raldaDex.g[4440], raldaDex.g[4441]},
{ raldaDex.g[4442], raldaDex.g[1569]},
            { raldaDex.g[4443], raldaDex.g[1570]},
            { raldaDex.g[4444], raldaDex.g[1571]},
            { raldaDex.g[4445], raldaDex.g[1572]},
            { raldaDex.g[4446], raldaDex.g[1573]},
            { raldaDex.g[4447], raldaDex.g[1574]},
            { raldaDex.g[4448], raldaDex.g[1575]},
            { raldaDex.g[4449], raldaDex.g[1576]},
            { raldaDex.g[4450], raldaDex.g[1577]},
            { raldaDex.g[4451], raldaDex.g[1578]},
            { raldaDex.g[4452], raldaDex.g[4453]},
{ raldaDex.g[4454], raldaDex.g[1581]},
            { raldaDex.g[4455], raldaDex.g[4456]},
            { raldaDex.g[4457], raldaDex.g[1582]},
            { raldaDex.g[4458], raldaDex.g[4459]},
            { raldaDex.g[4460], raldaDex.g[1584]},
            { raldaDex.g[4461], raldaDex.g[1585]},
            { raldaDex.g[4462], raldaDex.g[1586]},
            { raldaDex.g[4463], raldaDex.g[1587]},
            { raldaDex.g[4464], raldaDex.g[4465]},
{ raldaDex.g[4466], raldaDex.g[1588]},
            { raldaDex.g[4467], raldaDex.g[1589]},
            { raldaDex.g[4468], raldaDex.g[1590]},
            { raldaDex.g[4469], raldaDex.g[4470]},
{ raldaDex.g[4471], raldaDex.g[1592]},
            { raldaDex.g[4472], raldaDex.g[1593]},
            { raldaDex.g[4473], raldaDex.g[1594]},
            { raldaDex.g[4474], raldaDex.g[1595]},
            { raldaDex.g[4475], raldaDex.g[1596]},
            { raldaDex.g[4476], raldaDex.g[1597]},
            { raldaDex.g[4477], raldaDex.g[4478]},
{ raldaDex.g[4479], raldaDex.g[1599]},
            { raldaDex.g[4480], raldaDex.g[1600]},
            { raldaDex.g[4481], raldaDex.g[4482]},
{ raldaDex.g[4483], raldaDex.g[4484]},
{ raldaDex.g[4485], raldaDex.g[1603]},
            { raldaDex.g[4486], raldaDex.g[1604]},
            { raldaDex.g[4487], raldaDex.g[1605]},
            { raldaDex.g[4488], raldaDex.g[1606]},
            { raldaDex.g[4489], raldaDex.g[4490]},
{ raldaDex.g[4491], raldaDex.g[1607]},
            { raldaDex.g[4492], raldaDex.g[1608]},
            { raldaDex.g[4493], raldaDex.g[4494]},
{ raldaDex.g[4495], raldaDex.g[1610]},
            { raldaDex.g[4496], raldaDex.g[1611]},
            { raldaDex.g[3238], raldaDex.g[1612]},
            { raldaDex.g[4497], raldaDex.g[1613]},
            { raldaDex.g[4498], raldaDex.g[1614]},
            { raldaDex.g[4499], raldaDex.g[1615]},
            { raldaDex.g[4500], raldaDex.g[1616]},
            { raldaDex.g[4501], raldaDex.g[1617]},
            { raldaDex.g[4502], raldaDex.g[1618]},
            { raldaDex.g[4503], raldaDex.g[1619]},
            { raldaDex.g[4504], raldaDex.g[1620]},
            { raldaDex.g[4505], raldaDex.g[4506]},
{ raldaDex.g[4507], raldaDex.g[1623]},
            { raldaDex.g[4508], raldaDex.g[4509]},
{ raldaDex.g[4510], raldaDex.g[1626]},
            { raldaDex.g[4511], raldaDex.g[1627]},
            { raldaDex.g[4512], raldaDex.g[1628]},
            { raldaDex.g[4513], raldaDex.g[1629]},
            { raldaDex.g[4514], raldaDex.g[4515]},
{ raldaDex.g[4516], raldaDex.g[1630]},
            { raldaDex.g[4517], raldaDex.g[4518]},
{ raldaDex.g[4519], raldaDex.g[1631]},
            { raldaDex.g[4520], raldaDex.g[1632]},
            { raldaDex.g[4521], raldaDex.g[1633]},
            { raldaDex.g[4522], raldaDex.g[1634]},
            { raldaDex.g[4523], raldaDex.g[1635]},
            { raldaDex.g[4524], raldaDex.g[1636]},
            { raldaDex.g[4525], raldaDex.g[1637]},
            { raldaDex.g[4526], raldaDex.g[1638]},
            { raldaDex.g[4527], raldaDex.g[1639]},
            { raldaDex.g[4528], raldaDex.g[1640]},
            { raldaDex.g[4529], raldaDex.g[4530]},
{ raldaDex.g[4531], raldaDex.g[1642]},
            { raldaDex.g[4532], raldaDex.g[4533]},
{ raldaDex.g[4534], raldaDex.g[1643]},
            { raldaDex.g[4535], raldaDex.g[1644]},
            { raldaDex.g[4536], raldaDex.g[4537]},
{ raldaDex.g[4538], raldaDex.g[4539]},
{ raldaDex.g[4540], raldaDex.g[1645]},
            { raldaDex.g[4541], raldaDex.g[4542]},
{ raldaDex.g[4543], raldaDex.g[1647]},
            { raldaDex.g[4544], raldaDex.g[1648]},
            { raldaDex.g[4545], raldaDex.g[1649]},
            { raldaDex.g[4546], raldaDex.g[1650]},
            { raldaDex.g[4547], raldaDex.g[4548]},
{ raldaDex.g[4549], raldaDex.g[1651]},
            { raldaDex.g[4550], raldaDex.g[1652]},
            { raldaDex.g[4551], raldaDex.g[4552]},
{ raldaDex.g[4553], raldaDex.g[1653]},
            { raldaDex.g[4554], raldaDex.g[1654]},
            { raldaDex.g[4555], raldaDex.g[1655]},
            { raldaDex.g[4556], raldaDex.g[1656]},
            { raldaDex.g[4557], raldaDex.g[4558]},
{ raldaDex.g[4559], raldaDex.g[1657]},
            { raldaDex.g[4560], raldaDex.g[1658]},
            { raldaDex.g[4561], raldaDex.g[1659]},
            { raldaDex.g[4562], raldaDex.g[1660]},
            { raldaDex.g[4563], raldaDex.g[4564]},
{ raldaDex.g[4565], raldaDex.g[1661]},
            { raldaDex.g[4566], raldaDex.g[1662]},
            { raldaDex.g[4567], raldaDex.g[1663]},
            { raldaDex.g[4568], raldaDex.g[1664]},
            { raldaDex.g[4569], raldaDex.g[1665]},
            { raldaDex.g[4570], raldaDex.g[1666]},
            { raldaDex.g[4571], raldaDex.g[1667]},
            { raldaDex.g[4572], raldaDex.g[1668]},
            { raldaDex.g[4573], raldaDex.g[1669]},
            { raldaDex.g[4574], raldaDex.g[1670]},
            { raldaDex.g[4575], raldaDex.g[1671]},
            { raldaDex.g[4576], raldaDex.g[4577]},
{ raldaDex.g[4578], raldaDex.g[4579]},
{ raldaDex.g[4580], raldaDex.g[1673]},
            { raldaDex.g[4581], raldaDex.g[1674]},
            { raldaDex.g[4582], raldaDex.g[1675]},
            { raldaDex.g[4583], raldaDex.g[1676]},
            { raldaDex.g[4584], raldaDex.g[1677]},
            { raldaDex.g[4585], raldaDex.g[1678]},
            { raldaDex.g[4586], raldaDex.g[1679]},
            { raldaDex.g[4587], raldaDex.g[1680]},
            { raldaDex.g[4588], raldaDex.g[1681]},
            { raldaDex.g[4589], raldaDex.g[1682]},
            { raldaDex.g[4590], raldaDex.g[1683]},
            { raldaDex.g[4591], raldaDex.g[1684]},
            { raldaDex.g[4592], raldaDex.g[4593]},
{ raldaDex.g[4594], raldaDex.g[1685]},
            { raldaDex.g[4595], raldaDex.g[1686]},
            { raldaDex.g[4596], raldaDex.g[1687]},
            { raldaDex.g[4597], raldaDex.g[1688]},
            { raldaDex.g[4598], raldaDex.g[1689]},
            { raldaDex.g[4599], raldaDex.g[1690]},
            { raldaDex.g[4600], raldaDex.g[1691]},
            { raldaDex.g[4601], raldaDex.g[4602]},
{ raldaDex.g[4603], raldaDex.g[1693]},
            { raldaDex.g[4604], raldaDex.g[1694]},
            { raldaDex.g[4605], raldaDex.g[1695]},
            { raldaDex.g[4606], raldaDex.g[1696]},
            { raldaDex.g[4607], raldaDex.g[1697]},
            { raldaDex.g[4608], raldaDex.g[1698]},
            { raldaDex.g[4609], raldaDex.g[1699]},
            { raldaDex.g[4610], raldaDex.g[1700]},
            { raldaDex.g[4611], raldaDex.g[1701]},
            { raldaDex.g[4612], raldaDex.g[1702]},
            { raldaDex.g[4613], raldaDex.g[1703]},
            { raldaDex.g[4614], raldaDex.g[4615]},
{ raldaDex.g[4616], raldaDex.g[1704]},
            { raldaDex.g[4617], raldaDex.g[1705]},
            { raldaDex.g[4618], raldaDex.g[1706]},
            { raldaDex.g[4619], raldaDex.g[1707]},
            { raldaDex.g[4620], raldaDex.g[1708]},
            { raldaDex.g[4621], raldaDex.g[4622]},
{ raldaDex.g[4623], raldaDex.g[1710]},
            { raldaDex.g[4624], raldaDex.g[1711]},
            { raldaDex.g[4625], raldaDex.g[1712]},
            { raldaDex.g[4626], raldaDex.g[1713]},
            { raldaDex.g[4627], raldaDex.g[1714]},
            { raldaDex.g[4628], raldaDex.g[4629]},
{ raldaDex.g[4630], raldaDex.g[1716]},
            { raldaDex.g[4631], raldaDex.g[1717]},
            { raldaDex.g[4632], raldaDex.g[1718]},
            { raldaDex.g[4633], raldaDex.g[1719]},
            { raldaDex.g[4634], raldaDex.g[1720]},
            { raldaDex.g[4635], raldaDex.g[1721]},
            { raldaDex.g[4636], raldaDex.g[1722]},
            { raldaDex.g[4637], raldaDex.g[1723]},
            { raldaDex.g[4638], raldaDex.g[4639]},
{ raldaDex.g[4640], raldaDex.g[1726]},
            { raldaDex.g[4641], raldaDex.g[1727]},
            { raldaDex.g[4642], raldaDex.g[4643]},
{ raldaDex.g[4644], raldaDex.g[1729]},
            { raldaDex.g[4645], raldaDex.g[1730]},
            { raldaDex.g[4646], raldaDex.g[1731]},
            { raldaDex.g[4647], raldaDex.g[1732]},
            { raldaDex.g[4648], raldaDex.g[1733]},
            { raldaDex.g[4649], raldaDex.g[1734]},
            { raldaDex.g[4650], raldaDex.g[1736]},
            { raldaDex.g[4651], raldaDex.g[1737]},
            { raldaDex.g[4652], raldaDex.g[1738]},
            { raldaDex.g[4653], raldaDex.g[1739]},
            { raldaDex.g[4654], raldaDex.g[1740]},
            { raldaDex.g[4655], raldaDex.g[1741]},
            { raldaDex.g[4656], raldaDex.g[4657]},
{ raldaDex.g[4658], raldaDex.g[1742]},
            { raldaDex.g[4659], raldaDex.g[4660]},
{ raldaDex.g[4661], raldaDex.g[1743]},
            { raldaDex.g[4662], raldaDex.g[1744]},
            { raldaDex.g[4663], raldaDex.g[4664]},
{ raldaDex.g[4665], raldaDex.g[4666]},
{ raldaDex.g[4667], raldaDex.g[4668]},
{ raldaDex.g[4669], raldaDex.g[4670]},
{ raldaDex.g[4671], raldaDex.g[4672]},
{ raldaDex.g[4673], raldaDex.g[4674]},
{ raldaDex.g[4675], raldaDex.g[4676]},
{ raldaDex.g[4677], raldaDex.g[1749]},
            { raldaDex.g[4678], raldaDex.g[4679]},
{ raldaDex.g[4680], raldaDex.g[1750]},
            { raldaDex.g[4681], raldaDex.g[1751]},
            { raldaDex.g[4682], raldaDex.g[1752]},
            { raldaDex.g[4683], raldaDex.g[4684]},
{ raldaDex.g[4685], raldaDex.g[1753]},
            { raldaDex.g[4686], raldaDex.g[1754]},
            { raldaDex.g[4687], raldaDex.g[1755]},
            { raldaDex.g[4688], raldaDex.g[1756]},
            { raldaDex.g[4689], raldaDex.g[4690]},
{ raldaDex.g[4691], raldaDex.g[1760]},
            { raldaDex.g[4692], raldaDex.g[1761]},
            { raldaDex.g[4693], raldaDex.g[1762]},
            { raldaDex.g[4694], raldaDex.g[4695]},
{ raldaDex.g[4696], raldaDex.g[1764]},
            { raldaDex.g[4697], raldaDex.g[1765]},
            { raldaDex.g[4698], raldaDex.g[1766]},
            { raldaDex.g[4699], raldaDex.g[4700]},
{ raldaDex.g[4701], raldaDex.g[1768]},
            { raldaDex.g[4702], raldaDex.g[4703]},
{ raldaDex.g[4704], raldaDex.g[1770]},
            { raldaDex.g[4705], raldaDex.g[1771]},
            { raldaDex.g[4706], raldaDex.g[1772]},
            { raldaDex.g[4707], raldaDex.g[1773]},
            { raldaDex.g[4708], raldaDex.g[1774]},
            { raldaDex.g[4709], raldaDex.g[4710]},
{ raldaDex.g[4711], raldaDex.g[1775]},
            { raldaDex.g[4712], raldaDex.g[1776]},
            { raldaDex.g[4713], raldaDex.g[1777]},
            { raldaDex.g[4714], raldaDex.g[1779]},
            { raldaDex.g[4715], raldaDex.g[1780]},
            { raldaDex.g[4716], raldaDex.g[4717]},
{ raldaDex.g[4718], raldaDex.g[1781]},
            { raldaDex.g[4719], raldaDex.g[4720]},
{ raldaDex.g[4721], raldaDex.g[1782]},
            { raldaDex.g[4722], raldaDex.g[1783]},
            { raldaDex.g[4723], raldaDex.g[1784]},
            { raldaDex.g[4724], raldaDex.g[4725]},


            };
        }
        /// <summary>
        /// Resolves each value in list order, awaiting one before starting the next, and returns
        /// the results in the same order. Cancellation is checked after each await, so the value in
        /// progress is still appended. For example, with three values and cancellation during the
        /// second, the result holds two entries. An empty list returns an empty list.
        /// </summary>
        public async Task<List<string>> ResolveDatesAsync(List<string> values, CancellationTokenSource cts)
        {
            var result = new List<string>();
            foreach (var x in values)
            {
                result.Add(await ResolveDateAsync(x, cts));
                if (cts.IsCancellationRequested)
                {
                    break;
                }
            }

            return result;
        }
        void NoOp()
        {

        }
        /// <summary>
        /// Resolves a date string from Pane settings in a fixed priority. A non-empty fixed value
        /// wins. Next comes a relative-date keyword measured from reportDateTZ, then a custom text.
        /// If none applies, or if the keyword matches no branch, the fallback string at the end is
        /// returned. dateFormat is both the output format and the extra argument passed to the
        /// custom-text lookups.
        /// </summary>
        async Task<string> ResolveDateAsync(string dateFormat, DateTime reportDateTZ, CancellationTokenSource cts)
        {
            // A source that is already cancelled returns null before any setting is read.
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            var value = Pane.GetSetting(raldaDex.g[949]);
            var dateText = Pane.GetSetting(raldaDex.g[950]);
            var customDateText = Pane.GetSetting(raldaDex.g[951], dateFormat);
            // When the first custom-text setting is empty, a second key is tried with the same
            // dateFormat argument.
            if (string.IsNullOrEmpty(customDateText))
            {
                customDateText = Pane.GetSetting(raldaDex.g[952], dateFormat);
            }
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            else if (!string.IsNullOrEmpty(dateText))
            {
                // d holds the local date from DateTime.Today and is used only by the branches
                // marked Today and Yesterday. Every other keyword is measured from reportDateTZ,
                // so the two can disagree when the report date is not today.
                var d = DateTime.Today;
                // Keywords tested with Equals must match exactly. Those tested with StartsWith
                // also accept longer text that begins with the key. The first matching branch
                // wins, so branch order matters if one key is a prefix of another.
                if (dateText.Equals(raldaDex.g[423], StringComparison.Ordinal))
                {
                    //Today
                    return d.ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[4726], StringComparison.Ordinal))
                {
                    return reportDateTZ.ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[424], StringComparison.Ordinal))
                {
                    //Yesterday
                    return d.AddDays(-1).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[425], StringComparison.Ordinal))
                {
                    //This week
                    var weekDiff = 0 - (int)reportDateTZ.DayOfWeek;
                    // DayOfWeek counts Sunday as 0, so subtracting it steps back to that week's
                    // Sunday. A Wednesday (3) goes back 3 days, and a Sunday stays where it is.
                    return reportDateTZ.AddDays(weekDiff).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[426], StringComparison.Ordinal))
                {
                    //This week Mon-Sun
                    var weekDiff = 1 - (int)reportDateTZ.DayOfWeek;
                    // For a Monday-based week, 1 minus the day number is -2 for a Wednesday, which
                    // lands on Monday. For a Sunday it is +1, which would step forward, so it is
                    // pulled back a week to -6, the Monday before.
                    if (weekDiff > 0)
                    {
                        weekDiff -= 7;
                    }
                    return reportDateTZ.AddDays(weekDiff).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[427], StringComparison.Ordinal))
                {
                    //This month
                    var weekDiff = 1 - reportDateTZ.Day;
                    // 1 minus the day of the month steps back to the 1st; on the 17th this is
                    // AddDays(-16).
                    return reportDateTZ.AddDays(weekDiff).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[428], StringComparison.Ordinal))
                {
                    //This quarter
                    var month = reportDateTZ.Month;
                    // Quarters start in months 1, 4, 7 and 10. Month 5, for example, gives day 1
                    // of month 4 of the report year.
                    if (month < 4)
                    {
                        return new DateTime(reportDateTZ.Year, 1, 1).ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(reportDateTZ.Year, 4, 1).ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(reportDateTZ.Year, 7, 1).ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(reportDateTZ.Year, 10, 1).ToString(dateFormat);
                    }
                }
                else if (dateText.StartsWith(raldaDex.g[429], StringComparison.Ordinal))
                {
                    //This year
                    return new DateTime(reportDateTZ.Year, 1, 1).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[430], StringComparison.Ordinal))
                {
                    //Last week
                    var weekDiff = 0 - (int)reportDateTZ.DayOfWeek;
                    // Steps back to the same Sunday as the this-week case, then one more week.
                    return reportDateTZ.AddDays(weekDiff - 7).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[431], StringComparison.Ordinal))
                {
                    //Last week Mon-Sun
                    var weekDiff = 1 - (int)reportDateTZ.DayOfWeek;
                    if (weekDiff > 0)
                    {
                        weekDiff -= 7;
                    }
                    // Finds the Monday as in the Mon-Sun this-week case, then moves it back seven
                    // days.
                    return reportDateTZ.AddDays(weekDiff - 7).ToString(dateFormat);
                }
                else if (dateText.Equals(raldaDex.g[432], StringComparison.Ordinal))
                {
                    //Last month
                    var weekDiff = 1 - reportDateTZ.Day;
                    // Moves to the 1st of the report month first and then back one month, so month
                    // lengths never matter. A day 31 becomes the 1st, then the 1st of the previous
                    // month.
                    return reportDateTZ.AddDays(weekDiff).AddMonths(-1).ToString(dateFormat);
                }
                else if (dateText.StartsWith(raldaDex.g[433], StringComparison.Ordinal))
                {
                    //Last quarter
                    var month = reportDateTZ.Month;
                    // In months 1 to 3 the previous quarter starts on day 1 of month 10 of the
                    // year before. Later months step back one quarter within the report year.
                    if (month < 4)
                    {
                        return new DateTime(reportDateTZ.Year - 1, 10, 1).ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(reportDateTZ.Year, 1, 1).ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(reportDateTZ.Year, 4, 1).ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(reportDateTZ.Year, 7, 1).ToString(dateFormat);
                    }
                }
                else if (dateText.StartsWith(raldaDex.g[434], StringComparison.Ordinal))
                {
                    //Last year
                    return new DateTime(reportDateTZ.Year - 1, 1, 1).ToString(dateFormat);
                }
            }
            else if (!string.IsNullOrEmpty(customDateText))
            {
                // Text containing the raldaDex.g[190] marker is resolved through
                // Pane.GetReferenceValueAsync with the fixed format yyyy-MM-dd rather than
                // dateFormat. Other text is returned as stored, with no parsing or reformatting.
                if (customDateText.Contains(raldaDex.g[190]))
                {
                    return await Pane.GetReferenceValueAsync(customDateText, "yyyy-MM-dd", cts);
                }
                else
                {
                    return customDateText;
                }
            }
            // Reached when no setting is set, or when dateText is set but matches none of the
            // keywords; customDateText is not consulted in that case.
            return raldaDex.g[325];
        }
    }
}
