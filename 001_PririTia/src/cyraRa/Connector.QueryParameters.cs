using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ExcelDna.Integration;

using Microsoft.Office.Interop.Excel;

using MimeKit;
#if Windows

#pragma warning disable CA1416

namespace PririTia.cyraRa
{
    internal partial class Connector
    {
        internal string ResolveCellValue(string reference, string dateFormat)
        {
            if (String.IsNullOrEmpty(reference))
            {
                return String.Empty;
            }
            string value = ReplaceParameterPlaceholder(reference);
            if (value == null)
            {
                return String.Empty;
            }
            int separatorIndex = value.IndexOf(aeCore.g[190]);
            if (separatorIndex < 0)
            {
                return value;
            }
            try
            {
                string sheetName = value[..separatorIndex];
                if (sheetName.StartsWith(aeCore.g[174])) // Worksheet name
                {
                    sheetName = sheetName[1..];
                }
                if (sheetName.Contains(aeCore.g[168])) // '
                {
                    sheetName = sheetName.Replace(aeCore.g[168], string.Empty);
                }
                string cellAddress = value[(separatorIndex + 1)..].ToUpper(); // Cell reference
                if (cellAddress.Contains(aeCore.g[936]))
                {
                    cellAddress = cellAddress[..cellAddress.IndexOf(aeCore.g[936])];
                }
                var application = ExcelDnaUtil.Application as Microsoft.Office.Interop.Excel.Application;
                foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in application.ActiveWorkbook.Worksheets)
                {
                    if (worksheet.Name.ToUpper() == sheetName.ToUpper())
                    {
                        Microsoft.Office.Interop.Excel.Range cell = worksheet.Range[cellAddress, cellAddress];
                        if (cell == null)
                        {
                            return string.Empty;
                        }
                        object cellValue = cell.Value;
                        if (cellValue == null)
                        {
                            return string.Empty;
                        }
                        if (cellValue.GetType().IsArray)
                        {
                            return string.Empty;
                        }
                        string text = cellValue as string;
                        if (text != null)
                        {
                            return cellValue as string;
                        }
                        if (cellValue.GetType() == typeof(DateTime))
                        {
                            return ((DateTime)cellValue).ToString(dateFormat);
                        }
                        return cellValue.ToString();
                    }
                }
            }
            catch
            {
            }
            return value;
        }

        internal string ReplaceParameterPlaceholder(string p)
        {
            if (p.StartsWith(aeCore.g[170]) && p.EndsWith(aeCore.g[171]))
            {
                foreach (string key in Pane.StepSettings.Keys)
                {
                    if (key.StartsWith(ae))
                    {
                        string placeholder = aeCore.g[170] + key[1..] + aeCore.g[171];
                        if (p == placeholder)
                        {
                            object o = Pane.StepSettings[key];
                            if (o.GetType() == typeof(List<string>))
                            {
                                List<string> values = (List<string>)o;
                                if (values.Count > 0)
                                {
                                    return values[0];
                                }
                                return null;
                            }
                            if (o.GetType() == typeof(string))
                            {
                                return (string)o;
                            }
                            else
                            {
                                return o.ToString();
                            }
                        }
                    }
                }
            }
            return p;
        }

        private StringBuilder AppendQueryParameter(StringBuilder q, string name, string key)
        {
            string separator = aeCore.g[260]; // ?
            if (q.ToString().Contains(aeCore.g[260])) // ?
            {
                separator = aeCore.g[259]; // &
            }
            if (Pane.StepSettings.ContainsKey(key))
            {
                if (Pane.StepSettings[key].GetType() == (typeof(string)))
                {
                    q.Append(separator).Append(name);
                    q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]); // =
                }
                else if (Pane.StepSettings[key].GetType() == (typeof(List<string>)) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    q.Append(separator).Append(name);
                    q.Append(aeCore.g[174]).Append(((List<string>)Pane.StepSettings[key])[0]); // =
                }
            }
            return q;
        }

        private StringBuilder AppendQueryListParameter(StringBuilder q, string key)
        {
            string separator = aeCore.g[260]; // ?
            if (q.ToString().Contains(aeCore.g[260])) // ?
            {
                separator = aeCore.g[259]; // &
            }
            if (Pane.StepSettings.ContainsKey(key))
            {
                if (Pane.StepSettings[key].GetType() == (typeof(string)))
                {
                    q.Append(separator).Append(key);
                    q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]); // =
                }
                else if (Pane.StepSettings[key].GetType() == (typeof(List<string>)) && ((List<string>)Pane.StepSettings[key]).Count > 0)
                {
                    q.Append(separator).Append(key).Append(aeCore.g[174]); // =
                    StringBuilder sb = new();
                    foreach (string item in (List<string>)Pane.StepSettings[key])
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(aeCore.g[219]); // ,
                        }
                        sb.Append(item);
                    }
                    q.Append(sb);
                }
            }
            return q;
        }

        private StringBuilder AppendQueryParameter(StringBuilder q, string name, string key, string secondKey)
        {
            string separator = aeCore.g[260]; // ?
            if (q.ToString().Contains(aeCore.g[260])) // ?
            {
                separator = aeCore.g[259]; // &
            }
            if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings.ContainsKey(secondKey))
            {
                if (Pane.StepSettings[key].GetType() == (typeof(string)) && Pane.StepSettings[secondKey].GetType() == (typeof(string)))
                {
                    q.Append(separator).Append(name);
                    q.Append(aeCore.g[174]).Append((string)Pane.StepSettings[key]); // =
                    q.Append(aeCore.g[287]).Append((string)Pane.StepSettings[secondKey]); // ;
                }
                else if (Pane.StepSettings[key].GetType() == (typeof(List<string>)) && Pane.StepSettings[secondKey].GetType() == (typeof(List<string>)) && ((List<string>)Pane.StepSettings[key]).Count > 0 && ((List<string>)Pane.StepSettings[secondKey]).Count > 0)
                {
                    q.Append(separator).Append(name);
                    q.Append(aeCore.g[174]).Append(((List<string>)Pane.StepSettings[key])[0]); // =
                    q.Append(aeCore.g[287]).Append(((List<string>)Pane.StepSettings[secondKey])[0]); // ;
                }
            }
            return q;
        }

        private StringBuilder AppendText(StringBuilder sb, string p)
        {
            sb.Append(p);
            return sb;
        }

        private NameValueCollection AddParameter(NameValueCollection nvc, string key)
        {
            if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == (typeof(string)))
            {
                string value = (string)Pane.StepSettings[key];
                nvc.Add(key, value);
            }
            else if (Pane.StepSettings.ContainsKey(key) && Pane.StepSettings[key].GetType() == (typeof(List<string>)) && ((List<string>)Pane.StepSettings[key]).Count > 0)
            {
                string value = ((List<string>)Pane.StepSettings[key])[0];
                nvc.Add(key, value);
            }
            return nvc;
        }

        private async Task<string> GetStartDate(string dateFormat, CancellationTokenSource cts)
        {
            string result = String.Empty;
            string startDate = Pane.GetSetting(aeCore.g[949]);
            string datePeriod = Pane.GetSetting(aeCore.g[950]);
            string startDateReference = Pane.GetSetting(aeCore.g[951], dateFormat);
            if (String.IsNullOrEmpty(startDateReference))
            {
                startDateReference = Pane.GetSetting(aeCore.g[952], dateFormat);
            }
            string periodCount = Pane.GetSetting(aeCore.g[789]);
            string periodUnit = Pane.GetSetting(aeCore.g[961]);
            if (!String.IsNullOrEmpty(startDate))
            {
                DateTime parsedDate = DateTime.MinValue;
                if (!DateTime.TryParse(startDate, out parsedDate))
                {
                    parsedDate = DateTime.Now;
                }
                DateTime localDate = DateTime.SpecifyKind(parsedDate, DateTimeKind.Local);
                return localDate.ToUniversalTime().ToString(dateFormat);
            }
            else if (!string.IsNullOrEmpty(startDateReference))
            {
                if (startDateReference.Contains(aeCore.g[190]))
                {
                    startDateReference = await Pane.GetReferenceValueAsync(startDateReference, aeCore.g[953], cts);
                }
                DateTime referenceDate = DateTime.MinValue;
                if (!DateTime.TryParse(startDateReference, out referenceDate))
                {
                    referenceDate = System.DateTime.Now;
                }
                DateTime localReferenceDate = DateTime.SpecifyKind(referenceDate, DateTimeKind.Local);
                return localReferenceDate.ToUniversalTime().ToString(dateFormat);
            }
            else if (!string.IsNullOrEmpty(datePeriod))
            {
                DateTime today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Local);
                if (datePeriod.Equals(aeCore.g[423], StringComparison.Ordinal)) // today
                {
                    return today.ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[424], StringComparison.Ordinal)) // yesterday
                {
                    return today.AddDays(-1).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[2666], StringComparison.Ordinal)) // last 7 days
                {
                    return today.AddDays(-(7)).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[2667], StringComparison.Ordinal)) // last 14 days
                {
                    return today.AddDays(-(14)).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[2668], StringComparison.Ordinal)) // last 30 days
                {
                    return today.AddDays(-(30)).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[425], StringComparison.Ordinal)) // this week
                {
                    int i = 0 - (int)today.DayOfWeek;
                    return today.AddDays(i).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[426], StringComparison.Ordinal)) // this week
                {
                    int i = 1 - (int)today.DayOfWeek;
                    if (i > 0)
                    {
                        i -= 7;
                    }
                    return today.AddDays(i).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.StartsWith(aeCore.g[427], StringComparison.Ordinal)) // this month
                {
                    int i = 1 - (int)today.Day;
                    return today.AddDays(i).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.StartsWith(aeCore.g[428], StringComparison.Ordinal)) // this quarter
                {
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year, 1, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 4, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 7, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(today.Year, 10, 1).ToUniversalTime().ToString(dateFormat);
                    }
                }
                else if (datePeriod.StartsWith(aeCore.g[429], StringComparison.Ordinal)) // this year
                {
                    return new DateTime(today.Year, 1, 1).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[430], StringComparison.Ordinal)) // last week
                {
                    int i = 0 - (int)today.DayOfWeek;
                    return today.AddDays(i - 7).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[431], StringComparison.Ordinal)) // last week
                {
                    int i = 1 - (int)today.DayOfWeek;
                    if (i > 0)
                    {
                        i -= 7;
                    }
                    return today.AddDays(i - 7).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.Equals(aeCore.g[432], StringComparison.Ordinal)) // last month
                {
                    int i = 1 - (int)today.Day;
                    return today.AddDays(i).AddMonths(-1).ToUniversalTime().ToString(dateFormat);
                }
                else if (datePeriod.StartsWith(aeCore.g[433], StringComparison.Ordinal)) // last quarter
                {
                    int month = today.Month;
                    if (month < 4)
                    {
                        return new DateTime(today.Year - 1, 10, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else if (month < 7)
                    {
                        return new DateTime(today.Year, 1, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else if (month < 10)
                    {
                        return new DateTime(today.Year, 4, 1).ToUniversalTime().ToString(dateFormat);
                    }
                    else
                    {
                        return new DateTime(today.Year, 7, 1).ToUniversalTime().ToString(dateFormat);
                    }
                }
                else if (datePeriod.StartsWith(aeCore.g[434], StringComparison.Ordinal)) // last year
                {
                    return new DateTime(today.Year - 1, 1, 1).ToUniversalTime().ToString(dateFormat);
                }
            }
            else if (!string.IsNullOrEmpty(periodCount) && !string.IsNullOrEmpty(periodUnit))
            {
                try
                {
                    int count = 0;
                    if (!int.TryParse(periodCount, out count))
                    {
                        count = 1;
                    }
                    DateTime startDay = DateTime.MinValue;
                    var currentDay = DateTime.Today;
                    if (periodUnit == aeCore.g[962]) // day
                    {
                        startDay = currentDay.AddDays(-(count - 1));
                    }
                    else if (periodUnit == aeCore.g[963]) // week
                    {
                        startDay = currentDay.AddDays(-(count * 7) + 1);
                    }
                    else if (periodUnit == aeCore.g[964]) // monthly
                    {
                        startDay = currentDay.AddDays(1).AddMonths(-count);
                    }
                    else if (periodUnit == aeCore.g[965]) // quarter
                    {
                        int year = currentDay.Year;
                        int m = currentDay.Month;
                        int quarter = 0;
                        if (m < 4)
                        {
                            quarter = 1;
                        }
                        else if (m < 7)
                        {
                            quarter = 2;
                        }
                        else if (m < 10)
                        {
                            quarter = 3;
                        }
                        else
                        {
                            quarter = 4;
                        }
                        for (int p = 2; p <= count; p++)
                        {
                            quarter--;
                            if (quarter < 1)
                            {
                                quarter = 4;
                                year--;
                            }
                        }
                        if (quarter == 1)
                        {
                            startDay = new DateTime(year, 1, 1);
                        }
                        else if (quarter == 2)
                        {
                            startDay = new DateTime(year, 4, 1);
                        }
                        else if (quarter == 3)
                        {
                            startDay = new DateTime(year, 7, 1);
                        }
                        else
                        {
                            startDay = new DateTime(year, 10, 1);
                        }
                    }
                    else if (periodUnit == aeCore.g[966]) // year
                    {
                        startDay = currentDay.AddDays(1).AddYears(-count);
                    }
                    DateTime localStart = DateTime.SpecifyKind(startDay, DateTimeKind.Local);
                    result = localStart.ToUniversalTime().ToString(dateFormat);
                }
                catch
                {
                    result = String.Empty;
                }
            }
            return result;
        }
    }
}
#endif
