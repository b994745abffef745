/*
 * Builds two lists of report choices from fixed indexes into raldaDex.g and answers lookups of
 * named settings stored as text lines in StepLines. The two Load methods each empty their
 * collection and then re-add a fixed sequence of Item objects, so calling either method again
 * restores the same contents rather than adding to them. The four setting methods share one
 * matching rule: a line matches when it starts with Ae6b7xKx followed by the name and an equals
 * sign. HasSetting and IsSettingEnabled answer yes or no, GetSetting returns the first matching
 * value, and GetSettings returns every matching value. All four read StepLines only and never
 * change it, so they can be called in any order and any number of times.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.melnoMex
{
    public partial class Reports : ComponentBase
    {
        #region Generated methods

        /// <summary>
        /// Rebuilds aeReportTypes with 247 Item entries, each made from two values read from
        /// raldaDex.g at hard-coded indexes. The entries are added in the order written here, so
        /// anything that locates an entry by position depends on this order, and inserting or
        /// removing a line shifts every later entry. The indexes do not follow a single range or
        /// step, so each line has to be checked and edited on its own rather than regenerated from
        /// a pattern.
        /// </summary>
        private void LoadReportTypes()
        {
            // Clearing first keeps repeated calls from doubling the list: a second call leaves the
            // same 247 entries in the same order, not 494.
            aeReportTypes.Clear();
            // The first entry uses index 325 as its first argument, the same index that starts
            // LoadReportViewTypes, so changing the value at that index changes the first entry of
            // both lists.
            aeReportTypes.Add(new Item(raldaDex.g[325], raldaDex.g[5160]));
            aeReportTypes.Add(new Item(raldaDex.g[5161], raldaDex.g[1554]));
            aeReportTypes.Add(new Item(raldaDex.g[5162], raldaDex.g[4424]));
            aeReportTypes.Add(new Item(raldaDex.g[5163], raldaDex.g[1555]));
            aeReportTypes.Add(new Item(raldaDex.g[5164], raldaDex.g[1556]));
            aeReportTypes.Add(new Item(raldaDex.g[5165], raldaDex.g[1557]));
            // Some first arguments come from outside the 5161 to 5413 run used by most lines, such
            // as 3394 here, so the first-argument indexes cannot be assumed to be sequential.
            aeReportTypes.Add(new Item(raldaDex.g[3394], raldaDex.g[1558]));
            aeReportTypes.Add(new Item(raldaDex.g[5166], raldaDex.g[1559]));
            aeReportTypes.Add(new Item(raldaDex.g[5167], raldaDex.g[1560]));
            aeReportTypes.Add(new Item(raldaDex.g[5168], raldaDex.g[1561]));
            aeReportTypes.Add(new Item(raldaDex.g[5169], raldaDex.g[1562]));
            aeReportTypes.Add(new Item(raldaDex.g[5170], raldaDex.g[1563]));
            aeReportTypes.Add(new Item(raldaDex.g[5171], raldaDex.g[1564]));
            aeReportTypes.Add(new Item(raldaDex.g[5172], raldaDex.g[1565]));
            aeReportTypes.Add(new Item(raldaDex.g[5173], raldaDex.g[1566]));
            aeReportTypes.Add(new Item(raldaDex.g[5174], raldaDex.g[1567]));
            aeReportTypes.Add(new Item(raldaDex.g[5175], raldaDex.g[1568]));
            // Second arguments mostly come from the 1554 to 1784 run, but some, such as 4441 here,
            // are drawn from other ranges, so the two arguments of a line are not tied by any
            // fixed offset.
            aeReportTypes.Add(new Item(raldaDex.g[5176], raldaDex.g[4441]));
            aeReportTypes.Add(new Item(raldaDex.g[5177], raldaDex.g[1569]));
            aeReportTypes.Add(new Item(raldaDex.g[5178], raldaDex.g[1570]));
            aeReportTypes.Add(new Item(raldaDex.g[5179], raldaDex.g[1571]));
            aeReportTypes.Add(new Item(raldaDex.g[5180], raldaDex.g[1572]));
            aeReportTypes.Add(new Item(raldaDex.g[5181], raldaDex.g[1573]));
            aeReportTypes.Add(new Item(raldaDex.g[5182], raldaDex.g[1574]));
            aeReportTypes.Add(new Item(raldaDex.g[5183], raldaDex.g[1575]));
            aeReportTypes.Add(new Item(raldaDex.g[5184], raldaDex.g[1576]));
            aeReportTypes.Add(new Item(raldaDex.g[5185], raldaDex.g[1577]));
            aeReportTypes.Add(new Item(raldaDex.g[5186], raldaDex.g[1578]));
            aeReportTypes.Add(new Item(raldaDex.g[5187], raldaDex.g[1580]));
            aeReportTypes.Add(new Item(raldaDex.g[5188], raldaDex.g[1581]));
            aeReportTypes.Add(new Item(raldaDex.g[5189], raldaDex.g[4456]));
            aeReportTypes.Add(new Item(raldaDex.g[5190], raldaDex.g[1582]));
            aeReportTypes.Add(new Item(raldaDex.g[5191], raldaDex.g[4459]));
            // The second argument here, 5193, lies inside the run otherwise used for first
            // arguments. The next line's first argument skips to 5194 to step over it, so
            // renumbering one column without checking the other would make two lines share an
            // index.
            aeReportTypes.Add(new Item(raldaDex.g[5192], raldaDex.g[5193]));
            aeReportTypes.Add(new Item(raldaDex.g[5194], raldaDex.g[1585]));
            aeReportTypes.Add(new Item(raldaDex.g[5195], raldaDex.g[1586]));
            aeReportTypes.Add(new Item(raldaDex.g[5196], raldaDex.g[1587]));
            aeReportTypes.Add(new Item(raldaDex.g[5197], raldaDex.g[1588]));
            aeReportTypes.Add(new Item(raldaDex.g[5198], raldaDex.g[1589]));
            aeReportTypes.Add(new Item(raldaDex.g[5199], raldaDex.g[1590]));
            aeReportTypes.Add(new Item(raldaDex.g[5200], raldaDex.g[1591]));
            aeReportTypes.Add(new Item(raldaDex.g[5201], raldaDex.g[1592]));
            aeReportTypes.Add(new Item(raldaDex.g[5202], raldaDex.g[1593]));
            aeReportTypes.Add(new Item(raldaDex.g[5203], raldaDex.g[1594]));
            aeReportTypes.Add(new Item(raldaDex.g[5204], raldaDex.g[1595]));
            aeReportTypes.Add(new Item(raldaDex.g[5205], raldaDex.g[1596]));
            aeReportTypes.Add(new Item(raldaDex.g[5206], raldaDex.g[1597]));
            aeReportTypes.Add(new Item(raldaDex.g[5207], raldaDex.g[4478]));
            aeReportTypes.Add(new Item(raldaDex.g[5208], raldaDex.g[1599]));
            aeReportTypes.Add(new Item(raldaDex.g[5209], raldaDex.g[1600]));
            aeReportTypes.Add(new Item(raldaDex.g[5210], raldaDex.g[1601]));
            aeReportTypes.Add(new Item(raldaDex.g[5211], raldaDex.g[5212]));
            aeReportTypes.Add(new Item(raldaDex.g[5213], raldaDex.g[1603]));
            aeReportTypes.Add(new Item(raldaDex.g[5214], raldaDex.g[1604]));
            aeReportTypes.Add(new Item(raldaDex.g[5215], raldaDex.g[1605]));
            aeReportTypes.Add(new Item(raldaDex.g[5216], raldaDex.g[1606]));
            aeReportTypes.Add(new Item(raldaDex.g[5217], raldaDex.g[4490]));
            aeReportTypes.Add(new Item(raldaDex.g[5218], raldaDex.g[1608]));
            aeReportTypes.Add(new Item(raldaDex.g[5219], raldaDex.g[1609]));
            aeReportTypes.Add(new Item(raldaDex.g[5220], raldaDex.g[1610]));
            aeReportTypes.Add(new Item(raldaDex.g[5221], raldaDex.g[1611]));
            aeReportTypes.Add(new Item(raldaDex.g[5222], raldaDex.g[1612]));
            aeReportTypes.Add(new Item(raldaDex.g[5223], raldaDex.g[1613]));
            aeReportTypes.Add(new Item(raldaDex.g[5224], raldaDex.g[1614]));
            aeReportTypes.Add(new Item(raldaDex.g[5225], raldaDex.g[1615]));
            aeReportTypes.Add(new Item(raldaDex.g[5226], raldaDex.g[1616]));
            aeReportTypes.Add(new Item(raldaDex.g[5227], raldaDex.g[1617]));
            aeReportTypes.Add(new Item(raldaDex.g[5228], raldaDex.g[1618]));
            aeReportTypes.Add(new Item(raldaDex.g[5229], raldaDex.g[1619]));
            aeReportTypes.Add(new Item(raldaDex.g[5230], raldaDex.g[1620]));
            aeReportTypes.Add(new Item(raldaDex.g[5231], raldaDex.g[5232]));
            aeReportTypes.Add(new Item(raldaDex.g[5233], raldaDex.g[1623]));
            aeReportTypes.Add(new Item(raldaDex.g[5234], raldaDex.g[4509]));
            aeReportTypes.Add(new Item(raldaDex.g[5235], raldaDex.g[1626]));
            // The first argument 1162 breaks the 52xx sequence, as 1212, 1267, 1222, 1149, 1156
            // and 1221 do further down. Each of those lines must keep its exact index when nearby
            // lines are edited.
            aeReportTypes.Add(new Item(raldaDex.g[1162], raldaDex.g[1627]));
            aeReportTypes.Add(new Item(raldaDex.g[5236], raldaDex.g[1628]));
            aeReportTypes.Add(new Item(raldaDex.g[5237], raldaDex.g[1629]));
            aeReportTypes.Add(new Item(raldaDex.g[5238], raldaDex.g[4515]));
            aeReportTypes.Add(new Item(raldaDex.g[5239], raldaDex.g[1630]));
            aeReportTypes.Add(new Item(raldaDex.g[5240], raldaDex.g[4518]));
            aeReportTypes.Add(new Item(raldaDex.g[5241], raldaDex.g[1631]));
            aeReportTypes.Add(new Item(raldaDex.g[1212], raldaDex.g[1632]));
            aeReportTypes.Add(new Item(raldaDex.g[5242], raldaDex.g[1633]));
            aeReportTypes.Add(new Item(raldaDex.g[5243], raldaDex.g[1634]));
            aeReportTypes.Add(new Item(raldaDex.g[5244], raldaDex.g[1635]));
            aeReportTypes.Add(new Item(raldaDex.g[5245], raldaDex.g[1636]));
            aeReportTypes.Add(new Item(raldaDex.g[5246], raldaDex.g[1637]));
            aeReportTypes.Add(new Item(raldaDex.g[5247], raldaDex.g[1638]));
            aeReportTypes.Add(new Item(raldaDex.g[5248], raldaDex.g[1639]));
            aeReportTypes.Add(new Item(raldaDex.g[5249], raldaDex.g[1640]));
            aeReportTypes.Add(new Item(raldaDex.g[5250], raldaDex.g[4530]));
            aeReportTypes.Add(new Item(raldaDex.g[5251], raldaDex.g[1642]));
            aeReportTypes.Add(new Item(raldaDex.g[5252], raldaDex.g[4533]));
            aeReportTypes.Add(new Item(raldaDex.g[5253], raldaDex.g[1643]));
            aeReportTypes.Add(new Item(raldaDex.g[5254], raldaDex.g[1644]));
            aeReportTypes.Add(new Item(raldaDex.g[5255], raldaDex.g[4537]));
            aeReportTypes.Add(new Item(raldaDex.g[5256], raldaDex.g[4539]));
            aeReportTypes.Add(new Item(raldaDex.g[5257], raldaDex.g[1645]));
            aeReportTypes.Add(new Item(raldaDex.g[5258], raldaDex.g[4542]));
            aeReportTypes.Add(new Item(raldaDex.g[5259], raldaDex.g[1647]));
            aeReportTypes.Add(new Item(raldaDex.g[5260], raldaDex.g[1648]));
            aeReportTypes.Add(new Item(raldaDex.g[5261], raldaDex.g[1649]));
            aeReportTypes.Add(new Item(raldaDex.g[1267], raldaDex.g[1650]));
            aeReportTypes.Add(new Item(raldaDex.g[5262], raldaDex.g[4548]));
            aeReportTypes.Add(new Item(raldaDex.g[5263], raldaDex.g[1651]));
            aeReportTypes.Add(new Item(raldaDex.g[5264], raldaDex.g[1652]));
            aeReportTypes.Add(new Item(raldaDex.g[5265], raldaDex.g[4552]));
            aeReportTypes.Add(new Item(raldaDex.g[5266], raldaDex.g[1653]));
            aeReportTypes.Add(new Item(raldaDex.g[5267], raldaDex.g[1654]));
            aeReportTypes.Add(new Item(raldaDex.g[5268], raldaDex.g[1655]));
            aeReportTypes.Add(new Item(raldaDex.g[5269], raldaDex.g[1656]));
            aeReportTypes.Add(new Item(raldaDex.g[5270], raldaDex.g[4558]));
            aeReportTypes.Add(new Item(raldaDex.g[5271], raldaDex.g[1657]));
            aeReportTypes.Add(new Item(raldaDex.g[5272], raldaDex.g[1658]));
            aeReportTypes.Add(new Item(raldaDex.g[5273], raldaDex.g[1659]));
            aeReportTypes.Add(new Item(raldaDex.g[5274], raldaDex.g[1660]));
            // The second argument 1742 is used here, out of sequence with its neighbours. The
            // lines near the end go from 1741 to 4657 and then 1743, so this index is used on this
            // line alone.
            aeReportTypes.Add(new Item(raldaDex.g[5275], raldaDex.g[1742]));
            aeReportTypes.Add(new Item(raldaDex.g[5276], raldaDex.g[4615]));
            aeReportTypes.Add(new Item(raldaDex.g[5277], raldaDex.g[1661]));
            aeReportTypes.Add(new Item(raldaDex.g[5278], raldaDex.g[1662]));
            // This line pairs an out-of-run first argument, 1222, with a second argument, 5279,
            // taken from the first-argument run. The following line's first argument resumes at
            // 5280.
            aeReportTypes.Add(new Item(raldaDex.g[1222], raldaDex.g[5279]));
            aeReportTypes.Add(new Item(raldaDex.g[5280], raldaDex.g[1664]));
            aeReportTypes.Add(new Item(raldaDex.g[5281], raldaDex.g[1665]));
            aeReportTypes.Add(new Item(raldaDex.g[5282], raldaDex.g[1666]));
            aeReportTypes.Add(new Item(raldaDex.g[5283], raldaDex.g[1667]));
            aeReportTypes.Add(new Item(raldaDex.g[5284], raldaDex.g[1668]));
            aeReportTypes.Add(new Item(raldaDex.g[5285], raldaDex.g[1669]));
            aeReportTypes.Add(new Item(raldaDex.g[5286], raldaDex.g[1670]));
            aeReportTypes.Add(new Item(raldaDex.g[5287], raldaDex.g[1671]));
            aeReportTypes.Add(new Item(raldaDex.g[5288], raldaDex.g[5289]));
            aeReportTypes.Add(new Item(raldaDex.g[5290], raldaDex.g[5291]));
            aeReportTypes.Add(new Item(raldaDex.g[5292], raldaDex.g[1673]));
            aeReportTypes.Add(new Item(raldaDex.g[5293], raldaDex.g[1674]));
            aeReportTypes.Add(new Item(raldaDex.g[5294], raldaDex.g[1675]));
            aeReportTypes.Add(new Item(raldaDex.g[5295], raldaDex.g[1676]));
            aeReportTypes.Add(new Item(raldaDex.g[5296], raldaDex.g[1677]));
            aeReportTypes.Add(new Item(raldaDex.g[5297], raldaDex.g[1678]));
            aeReportTypes.Add(new Item(raldaDex.g[5298], raldaDex.g[1679]));
            aeReportTypes.Add(new Item(raldaDex.g[5299], raldaDex.g[1680]));
            aeReportTypes.Add(new Item(raldaDex.g[1149], raldaDex.g[1681]));
            aeReportTypes.Add(new Item(raldaDex.g[5300], raldaDex.g[1682]));
            aeReportTypes.Add(new Item(raldaDex.g[5301], raldaDex.g[1683]));
            aeReportTypes.Add(new Item(raldaDex.g[5302], raldaDex.g[1684]));
            aeReportTypes.Add(new Item(raldaDex.g[5303], raldaDex.g[4593]));
            aeReportTypes.Add(new Item(raldaDex.g[5304], raldaDex.g[1685]));
            aeReportTypes.Add(new Item(raldaDex.g[5305], raldaDex.g[1686]));
            aeReportTypes.Add(new Item(raldaDex.g[5306], raldaDex.g[1687]));
            // Two lines in a row here use first arguments from outside the main run, 2871 and then
            // 1156, and the first of them takes its second argument from 5307.
            aeReportTypes.Add(new Item(raldaDex.g[2871], raldaDex.g[5307]));
            aeReportTypes.Add(new Item(raldaDex.g[1156], raldaDex.g[1689]));
            aeReportTypes.Add(new Item(raldaDex.g[5308], raldaDex.g[1690]));
            aeReportTypes.Add(new Item(raldaDex.g[5309], raldaDex.g[1691]));
            aeReportTypes.Add(new Item(raldaDex.g[5310], raldaDex.g[5311]));
            aeReportTypes.Add(new Item(raldaDex.g[5312], raldaDex.g[1693]));
            aeReportTypes.Add(new Item(raldaDex.g[5313], raldaDex.g[1694]));
            aeReportTypes.Add(new Item(raldaDex.g[5314], raldaDex.g[1695]));
            aeReportTypes.Add(new Item(raldaDex.g[5315], raldaDex.g[1696]));
            aeReportTypes.Add(new Item(raldaDex.g[5316], raldaDex.g[5317]));
            aeReportTypes.Add(new Item(raldaDex.g[5318], raldaDex.g[1697]));
            aeReportTypes.Add(new Item(raldaDex.g[5319], raldaDex.g[1698]));
            aeReportTypes.Add(new Item(raldaDex.g[5320], raldaDex.g[1699]));
            aeReportTypes.Add(new Item(raldaDex.g[5321], raldaDex.g[1700]));
            aeReportTypes.Add(new Item(raldaDex.g[5322], raldaDex.g[1701]));
            aeReportTypes.Add(new Item(raldaDex.g[5323], raldaDex.g[1702]));
            aeReportTypes.Add(new Item(raldaDex.g[5324], raldaDex.g[1703]));
            aeReportTypes.Add(new Item(raldaDex.g[5325], raldaDex.g[1704]));
            aeReportTypes.Add(new Item(raldaDex.g[5326], raldaDex.g[1705]));
            aeReportTypes.Add(new Item(raldaDex.g[5327], raldaDex.g[1706]));
            aeReportTypes.Add(new Item(raldaDex.g[5328], raldaDex.g[1707]));
            aeReportTypes.Add(new Item(raldaDex.g[5329], raldaDex.g[1708]));
            aeReportTypes.Add(new Item(raldaDex.g[5330], raldaDex.g[5331]));
            aeReportTypes.Add(new Item(raldaDex.g[5332], raldaDex.g[1710]));
            aeReportTypes.Add(new Item(raldaDex.g[5333], raldaDex.g[1711]));
            aeReportTypes.Add(new Item(raldaDex.g[5334], raldaDex.g[1712]));
            aeReportTypes.Add(new Item(raldaDex.g[5335], raldaDex.g[1713]));
            aeReportTypes.Add(new Item(raldaDex.g[5336], raldaDex.g[1714]));
            aeReportTypes.Add(new Item(raldaDex.g[5337], raldaDex.g[4629]));
            aeReportTypes.Add(new Item(raldaDex.g[5338], raldaDex.g[1716]));
            aeReportTypes.Add(new Item(raldaDex.g[5339], raldaDex.g[1717]));
            aeReportTypes.Add(new Item(raldaDex.g[5340], raldaDex.g[1718]));
            aeReportTypes.Add(new Item(raldaDex.g[5341], raldaDex.g[1719]));
            aeReportTypes.Add(new Item(raldaDex.g[5342], raldaDex.g[1720]));
            aeReportTypes.Add(new Item(raldaDex.g[5343], raldaDex.g[1721]));
            aeReportTypes.Add(new Item(raldaDex.g[5344], raldaDex.g[1722]));
            aeReportTypes.Add(new Item(raldaDex.g[5345], raldaDex.g[1723]));
            aeReportTypes.Add(new Item(raldaDex.g[5346], raldaDex.g[4639]));
            // Four lines in a row here take both arguments from adjacent indexes, such as 5347
            // with 5348, instead of pairing a 53xx index with a 1xxx or 4xxx one.
            aeReportTypes.Add(new Item(raldaDex.g[5347], raldaDex.g[5348]));
            aeReportTypes.Add(new Item(raldaDex.g[5349], raldaDex.g[5350]));
            aeReportTypes.Add(new Item(raldaDex.g[5351], raldaDex.g[5352]));
            aeReportTypes.Add(new Item(raldaDex.g[5353], raldaDex.g[5354]));
            aeReportTypes.Add(new Item(raldaDex.g[5355], raldaDex.g[1725]));
            aeReportTypes.Add(new Item(raldaDex.g[5356], raldaDex.g[5357]));
            aeReportTypes.Add(new Item(raldaDex.g[5358], raldaDex.g[1726]));
            aeReportTypes.Add(new Item(raldaDex.g[5359], raldaDex.g[1727]));
            aeReportTypes.Add(new Item(raldaDex.g[1221], raldaDex.g[5360]));
            aeReportTypes.Add(new Item(raldaDex.g[5361], raldaDex.g[1729]));
            aeReportTypes.Add(new Item(raldaDex.g[5362], raldaDex.g[1730]));
            aeReportTypes.Add(new Item(raldaDex.g[5363], raldaDex.g[1731]));
            aeReportTypes.Add(new Item(raldaDex.g[5364], raldaDex.g[1732]));
            aeReportTypes.Add(new Item(raldaDex.g[5365], raldaDex.g[1733]));
            aeReportTypes.Add(new Item(raldaDex.g[5366], raldaDex.g[1734]));
            aeReportTypes.Add(new Item(raldaDex.g[5367], raldaDex.g[1737]));
            aeReportTypes.Add(new Item(raldaDex.g[5368], raldaDex.g[1738]));
            aeReportTypes.Add(new Item(raldaDex.g[5369], raldaDex.g[1739]));
            aeReportTypes.Add(new Item(raldaDex.g[5370], raldaDex.g[1740]));
            aeReportTypes.Add(new Item(raldaDex.g[5371], raldaDex.g[1741]));
            aeReportTypes.Add(new Item(raldaDex.g[5372], raldaDex.g[4657]));
            aeReportTypes.Add(new Item(raldaDex.g[5373], raldaDex.g[1743]));
            aeReportTypes.Add(new Item(raldaDex.g[5374], raldaDex.g[1744]));
            aeReportTypes.Add(new Item(raldaDex.g[5375], raldaDex.g[4676]));
            aeReportTypes.Add(new Item(raldaDex.g[5376], raldaDex.g[1749]));
            aeReportTypes.Add(new Item(raldaDex.g[5377], raldaDex.g[4679]));
            aeReportTypes.Add(new Item(raldaDex.g[5378], raldaDex.g[1750]));
            aeReportTypes.Add(new Item(raldaDex.g[5379], raldaDex.g[1751]));
            aeReportTypes.Add(new Item(raldaDex.g[5380], raldaDex.g[1752]));
            aeReportTypes.Add(new Item(raldaDex.g[5381], raldaDex.g[4684]));
            aeReportTypes.Add(new Item(raldaDex.g[5382], raldaDex.g[1753]));
            aeReportTypes.Add(new Item(raldaDex.g[5383], raldaDex.g[1754]));
            aeReportTypes.Add(new Item(raldaDex.g[5384], raldaDex.g[1755]));
            aeReportTypes.Add(new Item(raldaDex.g[5385], raldaDex.g[1756]));
            aeReportTypes.Add(new Item(raldaDex.g[5386], raldaDex.g[4690]));
            aeReportTypes.Add(new Item(raldaDex.g[5387], raldaDex.g[1760]));
            aeReportTypes.Add(new Item(raldaDex.g[5388], raldaDex.g[1761]));
            aeReportTypes.Add(new Item(raldaDex.g[5389], raldaDex.g[1762]));
            aeReportTypes.Add(new Item(raldaDex.g[5390], raldaDex.g[1763]));
            aeReportTypes.Add(new Item(raldaDex.g[5391], raldaDex.g[1764]));
            aeReportTypes.Add(new Item(raldaDex.g[5392], raldaDex.g[1765]));
            aeReportTypes.Add(new Item(raldaDex.g[5393], raldaDex.g[1766]));
            aeReportTypes.Add(new Item(raldaDex.g[5394], raldaDex.g[1767]));
            aeReportTypes.Add(new Item(raldaDex.g[5395], raldaDex.g[1768]));
            aeReportTypes.Add(new Item(raldaDex.g[5396], raldaDex.g[1770]));
            aeReportTypes.Add(new Item(raldaDex.g[5397], raldaDex.g[1771]));
            aeReportTypes.Add(new Item(raldaDex.g[5398], raldaDex.g[1772]));
            aeReportTypes.Add(new Item(raldaDex.g[5399], raldaDex.g[1773]));
            aeReportTypes.Add(new Item(raldaDex.g[5400], raldaDex.g[1774]));
            aeReportTypes.Add(new Item(raldaDex.g[5401], raldaDex.g[4710]));
            aeReportTypes.Add(new Item(raldaDex.g[5402], raldaDex.g[1775]));
            aeReportTypes.Add(new Item(raldaDex.g[5403], raldaDex.g[1776]));
            aeReportTypes.Add(new Item(raldaDex.g[5404], raldaDex.g[1777]));
            aeReportTypes.Add(new Item(raldaDex.g[5405], raldaDex.g[1779]));
            aeReportTypes.Add(new Item(raldaDex.g[5406], raldaDex.g[1780]));
            // Second argument 1583 appears here, far from its numeric neighbour 1582 near the top
            // of the method. The order of entries follows this source order, not the index values.
            aeReportTypes.Add(new Item(raldaDex.g[5407], raldaDex.g[1583]));
            aeReportTypes.Add(new Item(raldaDex.g[5408], raldaDex.g[4703]));
            aeReportTypes.Add(new Item(raldaDex.g[5409], raldaDex.g[1781]));
            aeReportTypes.Add(new Item(raldaDex.g[5410], raldaDex.g[4720]));
            aeReportTypes.Add(new Item(raldaDex.g[5411], raldaDex.g[1782]));
            aeReportTypes.Add(new Item(raldaDex.g[5412], raldaDex.g[1783]));
            // This is the last of the 247 entries. Any entry appended below it lands at the end of
            // aeReportTypes.
            aeReportTypes.Add(new Item(raldaDex.g[5413], raldaDex.g[1784]));
        }

        /// <summary>
        /// Rebuilds aeReportViewTypes with 71 Item entries. After the first line, every line pairs
        /// two consecutive indexes, k and k plus 1, running from 5415 and 5416 through 5553 and
        /// 5554. That gives 70 pairs, plus the opening entry, for a total of 71.
        /// </summary>
        private void LoadReportViewTypes()
        {
            // Clearing first means a second call leaves the same 71 entries instead of appending
            // another 71 after them.
            aeReportViewTypes.Clear();
            // The opening entry pairs index 325 with 5414, so it is the only line that breaks the
            // consecutive-pair pattern. Its first argument matches the first entry of
            // aeReportTypes.
            aeReportViewTypes.Add(new Item(raldaDex.g[325], raldaDex.g[5414]));
            // From here the first argument is always odd and the second is the following even
            // index. An added pair would continue with 5555 and 5556 only if those indexes exist
            // in raldaDex.g.
            aeReportViewTypes.Add(new Item(raldaDex.g[5415], raldaDex.g[5416]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5417], raldaDex.g[5418]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5419], raldaDex.g[5420]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5421], raldaDex.g[5422]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5423], raldaDex.g[5424]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5425], raldaDex.g[5426]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5427], raldaDex.g[5428]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5429], raldaDex.g[5430]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5431], raldaDex.g[5432]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5433], raldaDex.g[5434]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5435], raldaDex.g[5436]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5437], raldaDex.g[5438]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5439], raldaDex.g[5440]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5441], raldaDex.g[5442]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5443], raldaDex.g[5444]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5445], raldaDex.g[5446]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5447], raldaDex.g[5448]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5449], raldaDex.g[5450]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5451], raldaDex.g[5452]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5453], raldaDex.g[5454]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5455], raldaDex.g[5456]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5457], raldaDex.g[5458]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5459], raldaDex.g[5460]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5461], raldaDex.g[5462]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5463], raldaDex.g[5464]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5465], raldaDex.g[5466]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5467], raldaDex.g[5468]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5469], raldaDex.g[5470]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5471], raldaDex.g[5472]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5473], raldaDex.g[5474]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5475], raldaDex.g[5476]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5477], raldaDex.g[5478]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5479], raldaDex.g[5480]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5481], raldaDex.g[5482]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5483], raldaDex.g[5484]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5485], raldaDex.g[5486]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5487], raldaDex.g[5488]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5489], raldaDex.g[5490]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5491], raldaDex.g[5492]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5493], raldaDex.g[5494]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5495], raldaDex.g[5496]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5497], raldaDex.g[5498]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5499], raldaDex.g[5500]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5501], raldaDex.g[5502]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5503], raldaDex.g[5504]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5505], raldaDex.g[5506]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5507], raldaDex.g[5508]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5509], raldaDex.g[5510]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5511], raldaDex.g[5512]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5513], raldaDex.g[5514]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5515], raldaDex.g[5516]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5517], raldaDex.g[5518]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5519], raldaDex.g[5520]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5521], raldaDex.g[5522]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5523], raldaDex.g[5524]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5525], raldaDex.g[5526]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5527], raldaDex.g[5528]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5529], raldaDex.g[5530]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5531], raldaDex.g[5532]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5533], raldaDex.g[5534]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5535], raldaDex.g[5536]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5537], raldaDex.g[5538]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5539], raldaDex.g[5540]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5541], raldaDex.g[5542]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5543], raldaDex.g[5544]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5545], raldaDex.g[5546]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5547], raldaDex.g[5548]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5549], raldaDex.g[5550]));
            aeReportViewTypes.Add(new Item(raldaDex.g[5551], raldaDex.g[5552]));
            // The final pair ends at index 5554, which is 5415 plus 139, so the 70 consecutive
            // pairs cover 140 indexes.
            aeReportViewTypes.Add(new Item(raldaDex.g[5553], raldaDex.g[5554]));
        }
        #endregion Generated methods

        #region Backend methods

        /// <summary>
        /// Reports whether any line in StepLines starts with Ae6b7xKx, then name, then an equals
        /// sign. It stops at the first match. Because the equals sign is part of the test, a name
        /// such as Width does not match a line for WidthMax. A line with nothing after the equals
        /// sign still counts as present. Use this method to tell an absent setting from one whose
        /// value is not the enabled marker, because IsSettingEnabled returns false in both cases.
        /// </summary>
        internal bool HasSetting(string name)
        {
            // StepLines is enumerated with foreach, so a null StepLines throws a
            // NullReferenceException before any line is examined. An empty StepLines simply
            // returns false.
            foreach (string cond in StepLines)
            {
                // Null and empty lines are skipped, so blank entries between settings are allowed
                // and never match.
                if (!string.IsNullOrEmpty(cond))
                {
                    // The key is built by plain string concatenation. A null name therefore acts
                    // as an empty string and matches any line that starts with Ae6b7xKx directly
                    // followed by an equals sign. The one-argument StartsWith overload compares
                    // with the current culture, so the match is case-sensitive.
                    if (cond.StartsWith(Ae6b7xKx + name + "="))
                    {
                        // The search returns at the first match, so the number of matching lines
                        // has no effect on the result.
                        return true;
                    }
                }
            }
            // This point is reached only when no non-empty line carries the key.
            return false;
        }

        /// <summary>
        /// Returns true only when the first line carrying the key ends with the value at
        /// raldaDex.g[175]. Only the first matching line decides the result. If that first line
        /// does not end with the marker, the result is false even when a later duplicate line does.
        /// </summary>
        internal bool IsSettingEnabled(string name)
        {
            // StepLines must be non-null for the same reason as in HasSetting, because foreach
            // over null throws.
            foreach (string cond in StepLines)
            {
                if (!string.IsNullOrEmpty(cond))
                {
                    // The match uses the same key as HasSetting, so the rules for partial names,
                    // null names and case apply here unchanged.
                    if (cond.StartsWith(Ae6b7xKx + name + "="))
                    {
                        // EndsWith tests the whole line, not just the text after the equals sign.
                        // If the name itself ends with the marker and the value is empty, the line
                        // still passes this test.
                        if (cond.EndsWith(raldaDex.g[175]))
                        {
                            return true;
                        }
                        else
                        {
                            // Returning inside the loop stops the scan, so later lines with the
                            // same key are ignored even when they would have matched the marker.
                            return false;
                        }
                    }
                }
            }
            // A missing setting and a present but non-matching setting both return false here.
            // Callers that must tell them apart need HasSetting as well.
            return false;
        }

        /// <summary>
        /// Returns the value of the first matching line, taken as the text after the first equals
        /// sign in that line. Example: a line made of Ae6b7xKx followed by Width=12 yields 12, and
        /// one followed by Width= yields an empty string. Returns null when no line carries the
        /// key, so callers should test for null before treating the value as text.
        /// </summary>
        internal string GetSetting(string name)
        {
            foreach (string cond in StepLines)
            {
                if (!string.IsNullOrEmpty(cond))
                {
                    // The prefix test guarantees that the line contains at least one equals sign,
                    // so the IndexOf on the next line finds a position and the substring starts
                    // inside the line.
                    if (cond.StartsWith(Ae6b7xKx + name + "="))
                    {
                        // IndexOf finds the first equals sign in the whole line, including any
                        // inside Ae6b7xKx or name. With a plain name, Width=a=b yields a=b, so any
                        // equals signs inside the value are kept.
                        return cond.Substring(cond.IndexOf('=') + 1);
                    }
                }
            }
            // Null here means no non-empty line matched. It is distinct from the empty string
            // returned for a matching line with nothing after its equals sign.
            return null;
        }

        /// <summary>
        /// Collects the values of every matching line in StepLines order, splitting each line as
        /// GetSetting does. Duplicates are kept, so two lines for Size with values 1 and 1 give a
        /// two-element list.
        /// </summary>
        internal List<string> GetSettings(string name)
        {
            // A new list is built on each call, so callers can change the result without affecting
            // StepLines or later calls.
            List<string> LResult = new List<string>();
            foreach (string cond in StepLines)
            {
                if (!string.IsNullOrEmpty(cond))
                {
                    // The match uses the same key as the other lookups. A line that GetSetting
                    // would match here also contributes a value, and the first element of the
                    // result is the value GetSetting returns.
                    if (cond.StartsWith(Ae6b7xKx + name + "="))
                    {
                        // Empty values are added as empty strings rather than skipped, so the
                        // count of the result equals the number of matching lines.
                        LResult.Add(cond.Substring(cond.IndexOf('=') + 1));
                    }
                }
            }
            // When nothing matches, the result is an empty list rather than null, which differs
            // from GetSetting. An empty list cannot tell an absent key from an empty StepLines.
            return LResult;
        }
        #endregion Backend methods
    }
}
