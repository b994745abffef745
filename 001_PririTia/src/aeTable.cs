/*
 * Holds a table as columns keyed by a zero-based position. ColumnTypeCodes records each column's
 * kind: 0 empty, 1 text, 2 number, 3 date, 10 formula. The values live in the store that matches
 * that kind: TextData, NumberData or DateData, or ColumnFormulas for type 10. Columns are appended
 * at the position ColumnNames.Count, retyped in place by SetColumn, or inserted by moving every
 * later position up by one. Readers either hand back a stored array or convert another kind on the
 * fly into text, numbers or dates, falling back to all-null arrays of RowCount length. objects()
 * exports the stores as an eight-element array that the object constructor reads back, recomputing
 * RowCount and padding shorter columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Loader;
using System.Text.Json;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Text.Json.Serialization;

namespace PririTia
{
    public partial class aeTable
    {
        private const int TypeSampleRows = 200;
        /// <summary>
        /// The kind code per position decides which store holds the column's values; as a
        /// SortedDictionary it enumerates in position order.
        /// </summary>
        public SortedDictionary<int, int> ColumnTypeCodes;
        /// <summary>
        /// Its Count is used as the next free position when appending, so every column needs an
        /// entry here.
        /// </summary>
        public SortedDictionary<int, string> ColumnNames;
        /// <summary>
        /// Row arrays for type 1 columns, keyed by the same position as ColumnTypeCodes; a null
        /// element is a missing cell.
        /// </summary>
        public Dictionary<int, string[]> TextData;
        /// <summary>
        /// Row arrays for type 2 columns; null elements are missing numbers.
        /// </summary>
        public Dictionary<int, double?[]> NumberData;
        /// <summary>
        /// Row arrays for type 3 columns; null elements are missing dates.
        /// </summary>
        public Dictionary<int, DateTime?[]> DateData;
        /// <summary>
        /// Formula text for type 10 columns, which have no row array in any data store.
        /// </summary>
        public Dictionary<int, string> ColumnFormulas;
        /// <summary>
        /// Reset to an empty list by Clear and carried as the seventh element of objects().
        /// </summary>
        public List<string> Ae4kk3xY;
        /// <summary>
        /// Clear does not touch this, and the object constructor sets it only from a non-null
        /// eighth element.
        /// </summary>
        public string Status;
        /// <summary>
        /// Used to size the fallback arrays that readers return for columns with no stored data;
        /// the object constructor sets it to the longest stored column.
        /// </summary>
        public int RowCount;

        /// <summary>
        /// Starts with empty stores; Status stays null.
        /// </summary>
        public aeTable()
        {
            Clear();
        }

        /// <summary>
        /// Clear runs first so every store exists before the range is handed to AeqQwB.
        /// </summary>
        public aeTable(object[,] values, bool hasHeaders)
        {
            Clear();
            AeqQwB(values, hasHeaders);
        }

        /// <summary>
        /// AekYgV chooses the reader: true sends the range to ReadRangeTransposed, false to AeqQwB
        /// as the two-argument constructor does.
        /// </summary>
        public aeTable(object[,] values, bool hasHeaders, bool AekYgV)
        {
            Clear();

            if (AekYgV)
                ReadRangeTransposed(values, hasHeaders);
            else
                AeqQwB(values, hasHeaders);
        }

        /// <summary>
        /// Resets every store to empty and the row count to 0. Status is not reset.
        /// </summary>
        public void Clear()
        {
            ColumnTypeCodes = new SortedDictionary<int, int>();
            ColumnNames = new SortedDictionary<int, string>();
            TextData = new Dictionary<int, string[]>();
            NumberData = new Dictionary<int, double?[]>();
            DateData = new Dictionary<int, DateTime?[]>();
            ColumnFormulas = new Dictionary<int, string>();
            Ae4kk3xY = new List<string>();
            RowCount = 0;
        }

        /// <summary>
        /// Returns the live stores, not copies, in the fixed order the object constructor reads
        /// back by index: 0 type codes, 1 names, 2 text, 3 numbers, 4 dates, 5 formulas, 6
        /// Ae4kk3xY, 7 Status. RowCount is left out because that constructor derives it.
        /// </summary>
        public object[] objects()
        {
            return new object [8]{
                ColumnTypeCodes,
                ColumnNames,
                TextData,
                NumberData,
                DateData,
                ColumnFormulas,
                Ae4kk3xY,
                Status
            };
        }

        /// <summary>
        /// Rebuilds a table from an array laid out as objects() returns it. Any other argument, or
        /// an array of five elements or fewer, leaves the table empty as Clear made it. A wrongly
        /// typed element throws InvalidCastException at its cast.
        /// </summary>
        public aeTable(object o)
        {
            Clear();

            // The test is an exact type match, so only a plain object[] is accepted, not a
            // string[] or other array passed as object.
            if (o.GetType() == typeof(object[]))
            {
                object[] items = (object[])o;

                if (items.Length > 4)
                {
                    // The casts keep the caller's dictionaries by reference, so this table and the
                    // caller share them from here on.
                    ColumnTypeCodes = (SortedDictionary<int, int>)items[0];
                    ColumnNames = (SortedDictionary<int, string>)items[1];
                    TextData = (Dictionary<int, string[]>)items[2];
                    NumberData = (Dictionary<int, double?[]>)items[3];
                    DateData = (Dictionary<int, DateTime?[]>)items[4];
                    // Elements 5 to 7 are read only when present and non-null; a missing or null
                    // one keeps the empty store Clear made.
                    if (items.Length > 5 && items[5] != null)
                    {
                        ColumnFormulas = (Dictionary<int, string>)items[5];
                    }
                    if (items.Length > 6 && items[6] != null)
                    {
                        Ae4kk3xY = (List<string>)items[6];
                    }
                    if (items.Length > 7 && items[7] != null)
                    {
                        Status = (string)items[7];
                    }


                    // RowCount becomes the length of the longest array in the three data stores.
                    // Example: text columns of 3 and 5 rows plus a number column of 4 rows give 5.
                    RowCount = 0;


                    // The key snapshots taken here drive both the length scan and the resize
                    // passes below, which replace values in the same dictionaries.
                    List<int> textKeys = TextData.Keys.ToList();

                    foreach (int z in textKeys)
                    {
                        if (RowCount < ((string[])TextData[z]).Length)
                        {
                            RowCount = ((string[])TextData[z]).Length;
                        }
                    }

                    List<int> numberKeys = NumberData.Keys.ToList();

                    foreach (int a in numberKeys)
                    {
                        if (RowCount < ((double?[])NumberData[a]).Length)
                        {
                            RowCount = ((double?[])NumberData[a]).Length;
                        }
                    }

                    List<int> dateKeys = DateData.Keys.ToList();

                    foreach (int b in dateKeys)
                    {
                        if (RowCount < ((DateTime?[])DateData[b]).Length)
                        {
                            RowCount = ((DateTime?[])DateData[b]).Length;
                        }
                    }

                    //Resize to match 

                    foreach (int z in textKeys)
                    {
                        // Array.Resize builds a new, longer array with null in the added slots, so
                        // it has to be stored back under the key. Example: with RowCount 5, a
                        // 3-row column becomes 5 long with rows 3 and 4 null.
                        if (RowCount > ((string[])TextData[z]).Length)
                        {
                            string[] column = TextData[z];
                            Array.Resize(ref column, RowCount);
                            TextData[z] = column;
                        }
                    }

                    // Number columns are padded with null the same way.
                    foreach (int a in numberKeys)
                    {
                        if (RowCount > ((double?[])NumberData[a]).Length)
                        {
                            double?[] column = NumberData[a];
                            Array.Resize(ref column, RowCount);
                            NumberData[a] = column;
                        }
                    }

                    // Date columns are padded with null the same way.
                    foreach (int b in dateKeys)
                    {
                        if (RowCount > ((DateTime?[])DateData[b]).Length)
                        {
                            DateTime?[] column = DateData[b];
                            Array.Resize(ref column, RowCount);
                            DateData[b] = column;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null cell gives null instead of throwing, and any other value gives its ToString()
        /// text.
        /// </summary>
        private static string ToString(object o)
        {
            if (o == null)
            {
                return null;
            }
            return o.ToString();
        }

        /// <summary>
        /// A boxed DateTime is unboxed as it is; anything else is parsed from its ToString() text
        /// under the current culture. Null or unparseable input gives null.
        /// </summary>
        private static DateTime? Aevw9b8k(object o)
        {
            if (o == null)
            {
                return null;
            }

            if (o.GetType() == typeof(DateTime))
            {
                return (DateTime?)o;
            }

            if (DateTime.TryParse(o.ToString(), out DateTime result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Exact parse against the pattern AeVbW6w with the invariant culture; text that a looser
        /// parse would accept but that does not match the pattern gives null.
        /// </summary>
        private static DateTime? Aevw9b8k(string s, string AeVbW6w)
        {
            if (s == null)
            {
                return null;
            }

            if (DateTime.TryParseExact(s, AeVbW6w, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Double and decimal values are taken directly; anything else is parsed from its text
        /// under the current culture. Example: "1,5" gives 1.5 where the comma is the decimal mark,
        /// but 15 under en-US, where the comma is a group separator.
        /// </summary>
        private static double? AeKYgJ(object o)
        {
            if (o == null)
            {
                return null;
            }

            if (o.GetType() == typeof(double))
            {
                return (double?)o;
            }

            if (o.GetType() == typeof(decimal))
            {
                return Convert.ToDouble(o);
            }

            if (double.TryParse(o.ToString(), out double result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Same path as AeKYgJ(object), but text is read with NumberStyles.Number and the invariant
        /// culture: '.' is the decimal point and ',' a group separator. That style has no exponent,
        /// so "1e3" gives null.
        /// </summary>
        private static double? Ae4jJ7vW(object o)
        {
            if (o == null)
            {
                return null;
            }

            if (o.GetType() == typeof(double))
            {
                return (double?)o;
            }

            if (o.GetType() == typeof(decimal))
            {
                return Convert.ToDouble(o);
            }

            if (double.TryParse(o.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out double result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// String form of AeKYgJ under the current culture; null or unparseable text gives null.
        /// </summary>
        private static double? AeKYgJ(string s)
        {
            if (s == null)
            {
                return null;
            }
            if (double.TryParse(s, out double result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// String form of Ae4jJ7vW with NumberStyles.Number and the invariant culture.
        /// </summary>
        private static double? Ae4jJ7vW(string s)
        {
            if (s == null)
            {
                return null;
            }

            if (double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out double result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Parses with NumberStyles.Any under Ae3x2bvK, which also accepts currency symbols,
        /// parentheses for negatives and exponents as that format defines them.
        /// </summary>
        private static double? AeKYgJ(string s, NumberFormatInfo Ae3x2bvK)
        {
            if (s == null)
            {
                return null;
            }

            if (double.TryParse(s, NumberStyles.Any, Ae3x2bvK, out double result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Reports whether text parses as a number under Ae3x2bvK, but turns down text that starts
        /// with '0' and has a value of 1 or more. Example: "007" and "0123" give false, while "0",
        /// "0.5" and "123" give true. Null and empty give false.
        /// </summary>
        private static bool Ae7k1b8xq(string s, NumberFormatInfo Ae3x2bvK)
        {

            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            bool parsed;
            parsed = double.TryParse(s, NumberStyles.Any, Ae3x2bvK, out double result);

            // A failed parse leaves result at 0, so this check only changes the answer for text
            // that did parse.
            if (s[0] == '0' && result >= 1)
                return false;

            return parsed;
        }

        /// <summary>
        /// Returns a type code: 0 for null, 2 for number, 3 for date, 1 for text. These are the
        /// same codes ColumnTypeCodes uses for column kinds.
        /// </summary>
        private static int Ae0kqXZ(object o)
        {
            if (o == null)
            {
                return 0;
            }

            //lets parse this object and return the position based on the order: 2 - Number 3 - DateTime 1 - Text

            if (double.TryParse(o.ToString(), out double n))
            {
                return 2;
            }

            // Dates are tried only after the number test fails, so text that parses as both is
            // typed 2. Both tests use the current culture.
            if (DateTime.TryParse(o.ToString(), out DateTime d))
            {
                return 3;
            }

            return 1;
        }

        /// <summary>
        /// Appends a text column at position ColumnNames.Count, which assumes positions 0 to
        /// Count-1 are all taken; if a column already sits at that position, Add throws
        /// ArgumentException. The array is stored by reference.
        /// </summary>
        public void addColumn(string[] values, string name)
        {
            int pos = ColumnNames.Count;

            ColumnTypeCodes.Add(pos, 1);
            // Surrounding whitespace is trimmed from the name; a null name stays null through ?.
            ColumnNames.Add(pos, name?.Trim());
            TextData.Add(pos, values);

            // A length that differs from the current row count hands over to PadToLongestColumn. Equal lengths
            // skip it.
            if (values.Length != RowCount)
            {
                PadToLongestColumn();
            }
        }

        /// <summary>
        /// Same append as the text overload, with type 2 into NumberData.
        /// </summary>
        public void addColumn(double?[] values, string name)
        {
            int pos = ColumnNames.Count;

            ColumnTypeCodes.Add(pos, 2);
            ColumnNames.Add(pos, name?.Trim());
            NumberData.Add(pos, values);

            if (values.Length != RowCount)
            {
                PadToLongestColumn();
            }
        }

        /// <summary>
        /// Same append as the text overload, with type 3 into DateData.
        /// </summary>
        public void addColumn(DateTime?[] values, string name)
        {
            int pos = ColumnNames.Count;

            ColumnTypeCodes.Add(pos, 3);
            ColumnNames.Add(pos, name?.Trim());
            DateData.Add(pos, values);

            if (values.Length != RowCount)
            {
                PadToLongestColumn();
            }
        }

        /// <summary>
        /// Type 10 columns keep only a string in ColumnFormulas. No row array is stored for them.
        /// </summary>
        public void AppendFormulaColumn(string formula, string name)
        {
            // Neither RowCount nor any padding is touched here, since a formula column has no
            // rows.
            int pos = ColumnNames.Count;
            ColumnFormulas.Add(pos, formula);
            ColumnTypeCodes.Add(pos, 10);
            ColumnNames.Add(pos, name?.Trim());
        }

        /// <summary>
        /// A type 0 column gets a name and code only, with no entry in any data store, so every
        /// reader returns a new all-null array of RowCount length for it.
        /// </summary>
        public void AddEmptyColumn(string name)
        {
            int pos = ColumnNames.Count;
            ColumnNames.Add(pos, name?.Trim());
            ColumnTypeCodes.Add(pos, 0);
        }

        /// <summary>
        /// Makes an existing column text: the old array is removed from the store its current type
        /// points to, then the new one is added and the code set to 1. An unknown position throws
        /// KeyNotFoundException at the first indexer. ColumnNames and RowCount stay as they are,
        /// and no padding runs.
        /// </summary>
        public void SetColumn(int column, string[] values)
        {
            if (ColumnTypeCodes[column] == 1)
            {
                TextData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 2)
            {
                NumberData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 3)
            {
                DateData.Remove(column);
            }

            // The removal above has to come first: Add throws if the key is still present, as it
            // is when the column was already text.
            TextData.Add(column, values);
            ColumnTypeCodes[column] = 1;
        }

        /// <summary>
        /// Same replacement as the text overload; the column ends up in NumberData with type 2.
        /// </summary>
        public void SetColumn(int column, double?[] values)
        {
            if (ColumnTypeCodes[column] == 1)
            {
                TextData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 2)
            {
                NumberData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 3)
            {
                DateData.Remove(column);
            }

            NumberData.Add(column, values);
            ColumnTypeCodes[column] = 2;
        }

        /// <summary>
        /// Same replacement as the text overload; the column ends up in DateData with type 3.
        /// </summary>
        public void SetColumn(int column, DateTime?[] values)
        {
            if (ColumnTypeCodes[column] == 1)
            {
                TextData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 2)
            {
                NumberData.Remove(column);
            }
            else
            if (ColumnTypeCodes[column] == 3)
            {
                DateData.Remove(column);
            }

            DateData.Add(column, values);
            ColumnTypeCodes[column] = 3;
        }

        /// <summary>
        /// Null for an unknown position, and also for a column added with a null name, so the two
        /// cases cannot be told apart.
        /// </summary>
        public string GetColumnLabel(int column)
        {
            if (ColumnNames.TryGetValue(column, out string name))
            {
                return name;
            }

            return null;
        }

        /// <summary>
        /// 0 for an unknown position, the same code an empty column has.
        /// </summary>
        public int GetColumnType(int column)
        {
            if (ColumnTypeCodes.TryGetValue(column, out int columnType))
            {
                return columnType;
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored array itself, so writes to it change the table. A position not in
        /// TextData, including any number or date column, gets a new all-null array of RowCount
        /// length.
        /// </summary>
        public string[] GetTextColumn(int column)
        {
            if (TextData.TryGetValue(column, out string[] values))
            {
                return values;
            }

            return new string[RowCount];
        }

        /// <summary>
        /// Text view of any column kind. Type 1 returns the stored array; types 2 and 3 build new
        /// arrays of the source length and keep nulls; an unknown position or any other type gives
        /// all nulls of RowCount length.
        /// </summary>
        public string[] ColumnAsText(int column)
        {
            string[] result;
            if (ColumnTypeCodes.TryGetValue(column, out int columnType) == false)
            {
                return new string[RowCount];
            }

            if (columnType == 1)
            {
                if (TextData.TryGetValue(column, out result))
                {
                    return result;
                }
                return new string[RowCount];
            }
            else if (columnType == 2)
            {
                // Unlike the type 1 branch, this indexer throws KeyNotFoundException if NumberData
                // has no entry for a column typed 2.
                double?[] numbers = NumberData[column];
                int count = numbers.Length;
                result = new string[count];

                for (int z = 0; z < count; z++)
                {
                    if (numbers[z] != null)
                    {
                        // Uses the current culture's default number format, so 1.5 may print as
                        // "1,5" on a machine with comma decimals.
                        result[z] = numbers[z].ToString();
                    }
                }
            }
            else if (columnType == 3)
            {
                DateTime?[] dates = DateData[column];
                result = new string[dates.Length];
                for (int z = 0; z < dates.Length; z++)
                {
                    if (dates[z] != null)
                    {
                        // Only year, month and day are kept, so a value at 14:30 loses its time in
                        // this text.
                        result[z] = ((DateTime)dates[z]).ToString("yyyy-MM-dd");
                    }
                }
            }
            else
            {
                result = new string[RowCount];
            }

            return result;
        }

        /// <summary>
        /// Same as ColumnAsText, except that dates use the caller's format string Ae6k9jz4k under
        /// the current culture; numbers still use the default format.
        /// </summary>
        public string[] ColumnAsText(int column, string Ae6k9jz4k)
        {
            string[] result;
            if (ColumnTypeCodes.TryGetValue(column, out int columnType) == false)
            {
                return new string[RowCount];
            }

            if (columnType == 1)
            {
                if (TextData.TryGetValue(column, out result))
                {
                    return result;
                }
                return new string[RowCount];
            }
            else if (columnType == 2)
            {
                double?[] numbers = NumberData[column];
                result = new string[numbers.Length];

                for (int z = 0; z < numbers.Length; z++)
                {
                    if (numbers[z] != null)
                    {
                        result[z] = numbers[z].ToString();
                    }
                }
            }
            else if (columnType == 3)
            {
                DateTime?[] dates = DateData[column];
                result = new string[dates.Length];
                for (int z = 0; z < dates.Length; z++)
                {
                    if (dates[z] != null)
                    {
                        // A format string that DateTime does not accept throws FormatException
                        // here.
                        result[z] = ((DateTime)dates[z]).ToString(Ae6k9jz4k);
                    }
                }
            }
            else
            {
                result = new string[RowCount];
            }

            return result;
        }

        /// <summary>
        /// Returns the stored array itself; a position not in NumberData gets a new all-null array
        /// of RowCount length.
        /// </summary>
        public double?[] GetNumberColumn(int column)
        {
            if (NumberData.TryGetValue(column, out double?[] values))
            {
                return values;
            }

            return new double?[RowCount];
        }

        /// <summary>
        /// Here the indexer throws for an unknown position, unlike ColumnAsText. Type 2 returns the
        /// stored array itself, so changes to it reach the table.
        /// </summary>
        public double?[] ColumnAsNumbers(int column)
        {
            double?[] result;
            // Type 1 builds a new array and leaves the stored text as it is.
            if (ColumnTypeCodes[column] == 1)
            {
                //try conversions
                //first, straight double conversion
                string[] values = TextData[column];

                int c = values.Length;
                result = new double?[c];

                for (int z = 0; z < c; z++)
                {
                    string s = values[z];
                    if (s != null)
                    {
                        // Current-culture parse first; only text that fails it goes on to digit
                        // stripping.
                        if (double.TryParse(s, out double parsed))
                        {
                            result[z] = parsed;
                        }
                        else
                        {
                            //remove everything but digits

                            int digits = s.Length;
                            // The fallback keeps digit characters only and drops signs, decimal
                            // points and letters. Example: "-12.5 kg" becomes "125" and reads as
                            // 125, while "abc" becomes "" and stays null.
                            StringBuilder sb = new StringBuilder(digits);

                            for (int i = 0; i < digits; i++)
                            {

                                if (char.IsDigit(s, i))
                                    sb.Append(s[i]);
                            }

                            s = sb.ToString();

                            if (double.TryParse(s, out parsed))
                            {
                                result[z] = parsed;
                            }
                        }
                    }
                }
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                if (NumberData.TryGetValue(column, out result))
                {
                    return result;
                }
                // Reached only when the type is 2 but NumberData has no entry; the result is
                // empty, not RowCount nulls.
                return Array.Empty<double?>();
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                //dates to double
                DateTime?[] dates = DateData[column];
                int count = dates.Length;
                result = new double?[count];

                for (int z = 0; z < count; z++)
                {
                    var date = dates[z];
                    if (date != null)
                    {
                        // OLE Automation values: whole days in the integer part and the time of
                        // day as a fraction, so 6 a.m. adds 0.25.
                        result[z] = ((DateTime)date).ToOADate();
                    }
                }
            }
            else
            {
                // Type 0, type 10 and any other code give all nulls of RowCount length.
                result = new double?[RowCount];
                return result;
            }

            return result;
        }

        /// <summary>
        /// Same conversion as ColumnAsNumbers, but parses with the invariant culture, so "1,234.5" reads as
        /// 1234.5 on every machine.
        /// </summary>
        public double?[] Ae0ywW(int column)
        {
            double?[] result;
            if (ColumnTypeCodes[column] == 1)
            {
                //try conversions
                //first, straight double conversion

                string[] values = TextData[column];

                int c = values.Length;
                result = new double?[c];

                for (int z = 0; z < c; z++)
                {
                    string s = values[z];
                    if (s != null)
                    {
                        // NumberStyles.Any under the invariant culture also accepts parentheses
                        // and exponents, so "(5)" reads as -5 and "1e3" as 1000.
                        if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out double parsed))
                        {
                            result[z] = parsed;
                        }
                        else
                        {
                            //remove everything but digits

                            int digits = s.Length;
                            StringBuilder sb = new StringBuilder(digits);

                            for (int i = 0; i < digits; i++)
                            {

                                if (char.IsDigit(s, i))
                                    sb.Append(s[i]);
                            }

                            s = sb.ToString();

                            // Same digit-only fallback as ColumnAsNumbers, parsed with the
                            // invariant culture.
                            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
                            {
                                result[z] = parsed;
                            }
                        }
                    }
                }
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                // The stored array is returned, not a copy, so writes to it reach the table.
                if (NumberData.TryGetValue(column, out result))
                {
                    return result;
                }
                return Array.Empty<double?>();
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                //dates to double
                DateTime?[] dates = DateData[column];
                int count = dates.Length;
                result = new double?[count];

                for (int z = 0; z < count; z++)
                {
                    var date = dates[z];
                    if (date != null)
                    {
                        result[z] = ((DateTime)date).ToOADate();
                    }
                }
            }
            else
            {
                result = new double?[RowCount];
                return result;
            }

            return result;
        }

        /// <summary>
        /// Same reading as ColumnAsNumbers with current-culture parsing, but every number taken
        /// from text or from a number column is divided by 1e6. Example: "2500000" gives 2.5. Date
        /// columns are not divided and come back as plain OLE Automation values.
        /// </summary>
        public double?[] AeQX8z2q(int column)
        {
            double?[] result;
            if (ColumnTypeCodes[column] == 1)
            {
                //try conversions
                //first, straight double conversion

                string[] values = TextData[column];

                int c = values.Length;
                result = new double?[c];

                for (int z = 0; z < c; z++)
                {
                    string s = values[z];
                    if (s != null)
                    {
                        if (double.TryParse(values[z], out double parsed))
                        {
                            // Example: "3,000,000" under a culture where ',' is the group
                            // separator parses to 3000000 and yields 3.
                            result[z] = parsed / 1e6;
                        }
                        else
                        {
                            //remove everything but digits

                            int digits = s.Length;
                            StringBuilder sb = new StringBuilder(digits);

                            for (int i = 0; i < digits; i++)
                            {
                                if (char.IsDigit(s, i))
                                    sb.Append(s[i]);
                            }

                            s = sb.ToString();

                            if (double.TryParse(s, out parsed))
                            {
                                // The digit-stripped fallback is divided too: "n=5000000" fails
                                // the parse, becomes "5000000" and yields 5.
                                result[z] = parsed / 1e6;
                            }
                        }
                    }
                }
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                // For type 2 a copy of the stored array is divided and returned. The table's column
                // itself keeps its original values.
                if (NumberData.TryGetValue(column, out result))
                {
                    result = (double?[])result.Clone();
                    int count = result.Length;
                    for (int z = 0; z < count; z++)
                    {
                        // A null element stays null, because dividing a null double? gives null.
                        result[z] = result[z] / 1e6;
                    }
                    return result;
                }
                // The fallback here is sized to the row count, while ColumnAsNumbers and Ae0ywW return an
                // empty array in the same case.
                return new double?[RowCount];
            }
            else if (ColumnTypeCodes[column] == 3)
            {
                //dates to double
                DateTime?[] dates = DateData[column];
                int count = dates.Length;
                result = new double?[count];

                for (int z = 0; z < count; z++)
                {
                    var date = dates[z];
                    if (date != null)
                    {
                        result[z] = ((DateTime)date).ToOADate();
                    }
                }
            }
            else
            {
                result = new double?[RowCount];
                return result;
            }

            return result;
        }

        /// <summary>
        /// Returns the stored array itself; a position not in DateData gets a new all-null array of
        /// RowCount length.
        /// </summary>
        public DateTime?[] GetDateColumn(int column)
        {
            if (DateData.TryGetValue(column, out DateTime?[] dates))
            {
                return dates;
            }

            return new DateTime?[RowCount];
        }

        /// <summary>
        /// Date view of a column: text is parsed with the current culture, skipping null and empty
        /// strings; numbers are read as OLE Automation values; type 3 returns the stored array.
        /// ColumnTypeCodes is read with its indexer, so an unknown position throws
        /// KeyNotFoundException.
        /// </summary>
        public DateTime?[] ColumnAsDates(int column)
        {
            DateTime?[] result;
            if (ColumnTypeCodes[column] == 1)
            {
                string[] values = TextData[column];
                int c = values.Length;
                result = new DateTime?[c];

                for (int z = 0; z < c; z++)
                {
                    string s = values[z];

                    if (!string.IsNullOrEmpty(s))
                    {
                        DateTime x = DateTime.MinValue;

                        if (DateTime.TryParse(s, out x))
                        {
                            // SpecifyKind labels the parsed value Local without changing its clock
                            // reading, so results from strings with no zone, which TryParse leaves
                            // Unspecified, come back Local too.
                            DateTime newDateTime = DateTime.SpecifyKind(x, DateTimeKind.Local);
                            result[z] = newDateTime;
                        }
                    }
                }
            }
            else if (ColumnTypeCodes[column] == 2)
            {
                double?[] numbers = NumberData[column];
                int c = numbers.Length;
                result = new DateTime?[c];
                for (int z = 0; z < c; z++)
                {
                    var value = numbers[z];
                    if (value != null)
                    {
                        // The reverse of ToOADate: 1.25 becomes 6 a.m. on day 1 of that scale.
                        // Values outside the range FromOADate supports throw ArgumentException.
                        result[z] = DateTime.FromOADate((double)value);
                    }
                }
            }
            else
            {
                if (ColumnTypeCodes[column] == 3)
                {
                    if (DateData.TryGetValue(column, out result))
                    {
                        return result;
                    }
                    return new DateTime?[RowCount];
                }
                else
                {
                    result = new DateTime?[RowCount];
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a text column at position column by moving each column from the last one down to
        /// column up by one position, then filling the freed slot. Going from the highest position
        /// down means each target key z is already free when Add runs. Example: with columns 0 to 3
        /// and column 1, the moves are 3 to 4, 2 to 3 and 1 to 2, then the new column takes 1.
        /// Unlike addColumn, the name is not trimmed and no padding runs.
        /// </summary>
        public void InsertColumn(int column, string[] values, string name)
        {
            //make  way for our new column
            for (int z = ColumnNames.Count; z > column; z--)
            {
                // Each branch moves what the column's type owns: its data array, or its formula
                // for type 10, plus its name and code. A type 0 column moves its name and code
                // only.
                if (ColumnTypeCodes[z - 1] == 1)
                {
                    TextData.Add(z, TextData[z - 1]);
                    TextData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 1);
                }
                else
                if (ColumnTypeCodes[z - 1] == 2)
                {
                    NumberData.Add(z, NumberData[z - 1]);
                    NumberData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 2);
                }
                else
                if (ColumnTypeCodes[z - 1] == 3)
                {
                    DateData.Add(z, DateData[z - 1]);
                    DateData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 3);
                }
                else
                if (ColumnTypeCodes[z - 1] == 10)
                {
                    ColumnFormulas.Add(z, ColumnFormulas[z - 1]);
                    ColumnFormulas.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 10);
                }
                else
                {
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 0);
                }
            }


            // Position column is free now; when column equals ColumnNames.Count the loop ran zero
            // times and this appends at the end.
            TextData.Add(column, values);
            ColumnNames.Add(column, name);
            ColumnTypeCodes.Add(column, 1);
        }

        /// <summary>
        /// Same shifting as the text overload; the new column goes into NumberData with type 2.
        /// </summary>
        public void InsertColumn(int column, double?[] values, string name)
        {
            //make  way for our new column
            for (int z = ColumnNames.Count; z > column; z--)
            {
                if (ColumnTypeCodes[z - 1] == 1)
                {
                    TextData.Add(z, TextData[z - 1]);
                    TextData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 1);
                }
                else
                if (ColumnTypeCodes[z - 1] == 2)
                {
                    NumberData.Add(z, NumberData[z - 1]);
                    NumberData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 2);
                }
                else
                if (ColumnTypeCodes[z - 1] == 3)
                {
                    DateData.Add(z, DateData[z - 1]);
                    DateData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 3);
                }
                else
                if (ColumnTypeCodes[z - 1] == 10)
                {
                    ColumnFormulas.Add(z, ColumnFormulas[z - 1]);
                    ColumnFormulas.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 10);
                }
                else
                {
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 0);
                }
            }

            NumberData.Add(column, values);
            ColumnNames.Add(column, name);
            ColumnTypeCodes.Add(column, 2);
        }

        /// <summary>
        /// Same shifting as the text overload; the new column goes into DateData with type 3.
        /// </summary>
        public void InsertColumn(int column, DateTime?[] values, string name)
        {
            //make  way for our new column
            for (int z = ColumnNames.Count; z > column; z--)
            {
                if (ColumnTypeCodes[z - 1] == 1)
                {
                    TextData.Add(z, TextData[z - 1]);
                    TextData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 1);
                }
                else
                if (ColumnTypeCodes[z - 1] == 2)
                {
                    NumberData.Add(z, NumberData[z - 1]);
                    NumberData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 2);
                }
                else
                if (ColumnTypeCodes[z - 1] == 3)
                {
                    DateData.Add(z, DateData[z - 1]);
                    DateData.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 3);
                }
                else
                if (ColumnTypeCodes[z - 1] == 10)
                {
                    ColumnFormulas.Add(z, ColumnFormulas[z - 1]);
                    ColumnFormulas.Remove(z - 1);
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 10);
                }
                else
                {
                    ColumnNames.Add(z, ColumnNames[z - 1]);
                    ColumnNames.Remove(z - 1);
                    ColumnTypeCodes.Remove(z - 1);
                    ColumnTypeCodes.Add(z, 0);
                }
            }

            DateData.Add(column, values);
            ColumnNames.Add(column, name);
            ColumnTypeCodes.Add(column, 3);
        }
    }
}
