/*
 * Adds a derived column to the table from a single numeric or date column, combining each row with
 * either a constant parsed from text or a statistic computed over that same column. Both methods
 * first require exactly one column index, returning an aeCore.g message otherwise and null on
 * every other path. They read values through ColumnAsNumbers or DateData, build a nullable array
 * of RowCount entries, and pass it to addColumn under the given name. Empty rows, and rows where
 * an operation would divide by zero, stay null in the new column.
 */
using static PririTia.WorkbookPane;
using System;
using System.Collections.Generic;
namespace PririTia;

public partial class aeTable
{
	/// <summary>
	/// operandText falls back to 0 when it does not parse, so '+' then copies the column and '/'
	/// leaves every row empty. For numeric columns every operation adds a column. For date columns
	/// only the two shifts and the two limits add one; any other operation adds nothing and still
	/// returns null. A column index at or past ColumnNames.Count also returns null with no column
	/// added.
	/// </summary>
	public string AddOperandColumn(List<int> columns, string name, WorkbookPane.NumberFormatKind operation, string operandText)
	{
		//  Performs an arithmetic-logical operation on columns/variables
		//  input argument must be a single numeric or date column
		double operand = 0;
		// first, try to convert string type argument to numeric
		if (!Double.TryParse(operandText, out operand)) // conversion not successful 
		{
			operand = 0; // use default
		}
		if (columns == null || columns.Count != 1) return aeCore.g[1018];
		int column = columns[0];
		if (column < ColumnNames.Count && ColumnTypeCodes[column] == 2) // numeric
		{
			// result starts all null. Rows a branch skips stay null, and if no branch matches the
			// operation, the column is still added with every row null.
			double?[] result = new double?[RowCount];
			double?[] values = ColumnAsNumbers(column);
			if (operation == NumberFormatKind.Ae6b8jZX) // '+'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] + operand;
				}
			}
			else if (operation == NumberFormatKind.Aek7vYG) // '-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] - operand;
				}
			}
			else if (operation == NumberFormatKind.Ae9xVV3j) // reverse '-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = operand - (double)values[i]; // subtraction is not commutative for doubles
				}
			}
			else if (operation == NumberFormatKind.AeK4vY0j) // '*'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] * operand;
				}
			}
			else if (operation == NumberFormatKind.Ae6vxJv) // '/'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					// A zero operand leaves every row null instead of filling the column with
					// infinities.
					if (values[i].HasValue && operand != 0.0) result[i] = values[i] / operand;
				}
			}
			else if (operation == NumberFormatKind.AeK0jjV) // '\'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					// Divides the operand by each row: operand 10 over value 4 gives 2.5, and rows
					// equal to zero stay null.
					if (values[i].HasValue && values[i] != 0.0) result[i] = operand / (double)values[i];
				}
			}
			else if (operation == NumberFormatKind.Ae9vx1jy) // '|-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					// Relative change of each row against the operand: value 12 with operand 10
					// gives (12 - 10) / 10 = 0.2.
					if (values[i].HasValue && operand != 0.0) result[i] = ((double)values[i] - operand) / operand;
				}
			}
			else if (operation == NumberFormatKind.Ae7k1jj5y) // '-|'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					double? value = values[i];
					// Relative change of the operand against each row: operand 10 with value 8
					// gives (10 - 8) / 8 = 0.25.
					if (value.HasValue && value != 0.0) result[i] = (operand - (double)value) / value;
				}
			}
			else if (operation == NumberFormatKind.AekG9k0g) // '||'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					// Midpoint of row and operand, so 4 and 10 give 7.
					if (values[i].HasValue) result[i] = (values[i] + operand) / 2;
				}
			}
			else if (operation == NumberFormatKind.Aek2gV4y) // '<'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue)
					{
						// Caps each row at the operand: with operand 5, a row of 7 becomes 5 and a
						// row of 3 stays 3.
						if (values[i] < operand) result[i] = values[i]; // min of series value
						else result[i] = operand; // '<'
					}
				}
			}
			else if (operation == NumberFormatKind.Aek1g9vB) // '>'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue)
					{
						// Raises each row to at least the operand: with operand 5, a row of 3
						// becomes 5 and a row of 7 stays 7.
						if (values[i] > operand) result[i] = values[i]; // max of series value
						else result[i] = operand; // '>'
					}
				}
			}
			else if (operation == NumberFormatKind.Aek3v6bJ) // 'ABS'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = Math.Abs((double)values[i]);
				}
			}
			addColumn(result, name);
		}
		else if (column < ColumnNames.Count && ColumnTypeCodes[column] == 3) // date
		{
			// For dates the numeric operand counts as days, and DateData is indexed by the column
			// number.
			DateTime?[] dates = DateData[column];
			if (operation == NumberFormatKind.Ae6b8jZX) // '+'
			{
				DateTime?[] shifted = new DateTime?[RowCount];
				for (int i = 0; i < RowCount; ++i)
				{
					// AddDays accepts fractions, so an operand of 1.5 moves a date forward one day
					// and twelve hours.
					if (dates[i].HasValue) shifted[i] = dates[i].Value.AddDays(operand);
				}
				addColumn(shifted, name);
			}
			else if (operation == NumberFormatKind.Aek7vYG) // '-'
			{
				DateTime?[] shifted = new DateTime?[RowCount];
				for (int i = 0; i < RowCount; ++i)
				{
					if (dates[i].HasValue) shifted[i] = dates[i].Value.AddDays(-operand);
				}
				addColumn(shifted, name);
			}
			else if (operation == NumberFormatKind.Aek1g9vB) // MAX
			{
				DateTime?[] limited = new DateTime?[RowCount];
				DateTime limit = DateTime.MinValue;
				// A failed parse leaves limit at DateTime.MinValue, which the check below treats
				// as no date given, so empty rows stay empty.
				DateTime.TryParse(operandText, out limit);
				for (int i = 0; i < RowCount; ++i)
				{
					if (dates[i].HasValue)
					{
						// Dates earlier than limit are raised to it; later dates are kept.
						if (limit > dates[i]) limited[i] = limit; // max of series value
						else limited[i] = dates[i];
					}
					else if (limit > DateTime.MinValue) limited[i] = limit; // use the parsed date as default value
				}
				addColumn(limited, name);
			}
			else if (operation == NumberFormatKind.Aek2gV4y) // MIN
			{
				DateTime?[] limited = new DateTime?[RowCount];
				DateTime limit = DateTime.MaxValue;
				// MaxValue marks an unparsed limit, so every date passes through unchanged and
				// empty rows are not filled.
				if (!DateTime.TryParse(operandText, out limit)) limit = DateTime.MaxValue;
				for (int i = 0; i < RowCount; ++i)
				{
					if (dates[i].HasValue)
					{
						if (limit < dates[i]) limited[i] = limit; // min of series value
						else limited[i] = dates[i];
					}
					else if (limit < DateTime.MaxValue) limited[i] = limit; // use the parsed date as default value
				}
				addColumn(limited, name);
			}
		}
		return null;
	}
	/// <summary>
	/// Reduces the column to one statistic, chosen by comparing statisticName with entries of
	/// aeCore.g, then combines each row with it using the operations of AddOperandColumn except
	/// ABS. An unmatched name leaves the statistic at 0. Only numeric columns produce output; date
	/// and out-of-range columns return null without adding anything.
	/// </summary>
	public string AddStatisticColumn(List<int> columns, string name, NumberFormatKind operation, string statisticName)
	{
		// this function performs a statistic operation on each single column.
		if (columns == null || columns.Count != 1) return aeCore.g[1018];
		int column = columns[0];
		if (column < ColumnNames.Count && ColumnTypeCodes[column] == 2) // numeric
		{
			double?[] result = new double?[RowCount];
			double?[] values = ColumnAsNumbers(column);
			double statistic = 0;
			if (statisticName == aeCore.g[1019]) // "Sum"
			{
				for (int i = 0; i < RowCount; i++)
				{
					if (values[i].HasValue) statistic += (double)values[i];
				}
			}
			else if (statisticName == aeCore.g[1020]) // "Maximum"
			{
				// Starting at double.MinValue lets any real value replace it; with no values the
				// statistic stays double.MinValue.
				statistic = double.MinValue;
				for (int i = 0; i < RowCount; i++)
				{
					if (values[i].HasValue && statistic < (double)values[i]) statistic = (double)values[i];
				}
			}
			else if (statisticName == aeCore.g[1021]) // "Mean"
			{
				double sum = 0, count = 0;
				for (int i = 0; i < RowCount; i++)
				{
					if (values[i].HasValue)
					{
						sum += (double)values[i];
						count += 1;
					}
				}
				// With no values count is 0, so the mean stays 0 rather than dividing by zero.
				if (count > 0) statistic = sum / count;
			}
			else if (statisticName == aeCore.g[1022]) // "Median"
			{
				List<double> l = new List<double>();
				for (int i = 0; i < RowCount; i++)
				{
					if (values[i].HasValue)
					{
						double d = (double)values[i];
						l.Add(d);
					}
				}
				// Sorting places the median in the middle: [3,1,4,2] sorts to [1,2,3,4], k = 1 and
				// the median is (2 + 3) / 2 = 2.5. For [5,1,3], k = 1 and the median is 3.
				l.Sort();
				if (l.Count > 1)
				{
					int k;
					if (l.Count % 2 == 0)
					{
						k = l.Count / 2 - 1;
						statistic = (l[k] + l[k + 1]) / 2d;
					}
					else
					{
						k = l.Count / 2;
						statistic = l[k];
					}
				}
				else if (l.Count == 1) statistic = l[0];
			}
			else if (statisticName == aeCore.g[1023]) // "Minimum"
			{
				// With no values the minimum stays double.MaxValue, which the '<' branch below
				// tests for.
				statistic = double.MaxValue;
				for (int i = 0; i < RowCount; i++)
				{
					if (values[i].HasValue && statistic > (double)values[i]) statistic = (double)values[i];
				}
			}
			else if (statisticName == aeCore.g[1024]) // "Count"
			{
				for (int i = 0; i < RowCount; i++)
				{
					// The count is kept in the double statistic so it can feed the operations
					// below like any other statistic.
					if (values[i].HasValue) statistic++;
				}
			}
			if (operation == NumberFormatKind.Ae6b8jZX) // '+'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] + statistic;
				}
			}
			else if (operation == NumberFormatKind.Aek7vYG) // '-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] - statistic;
				}
			}
			else if (operation == NumberFormatKind.Ae9xVV3j) // reverse '-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = statistic - (double)values[i]; // subtraction is not commutative for doubles
				}
			}
			else if (operation == NumberFormatKind.AeK4vY0j) // '*'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = values[i] * statistic;
				}
			}
			else if (operation == NumberFormatKind.Ae6vxJv) // '/'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue && statistic != 0.0) result[i] = values[i] / statistic;
				}
			}
			else if (operation == NumberFormatKind.AeK0jjV) // '\'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue && values[i] != 0.0) result[i] = statistic / (double)values[i];
				}
			}
			else if (operation == NumberFormatKind.Ae9vx1jy) // '|-'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue && statistic != 0.0) result[i] = ((double)values[i] - statistic) / statistic;
				}
			}
			else if (operation == NumberFormatKind.Ae7k1jj5y) // '-|'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					double? value = values[i];
					if (value.HasValue && value != 0.0) result[i] = (statistic - (double)value) / value;
				}
			}
			else if (operation == NumberFormatKind.AekG9k0g) // '||'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue) result[i] = (values[i] + statistic) / 2;
				}
			}
			else if (operation == NumberFormatKind.Aek2gV4y) // '<'
			{
				// When the statistic is not below double.MaxValue, as when Minimum found no
				// values, no row is set and the added column is all null.
				if (statistic < double.MaxValue)
				{
					for (int i = 0; i < RowCount; ++i)
					{
						if (values[i].HasValue)
						{
							if (values[i] < statistic) result[i] = values[i]; // min of series value
							else if (statistic < double.MaxValue) result[i] = statistic; // '<'
						}
					}
				}
			}
			else if (operation == NumberFormatKind.Aek1g9vB) // '>'
			{
				for (int i = 0; i < RowCount; ++i)
				{
					if (values[i].HasValue)
					{
						if (values[i] > statistic) result[i] = values[i]; // max of series value
						else result[i] = statistic; // '>'
					}
				}
			}
			// The column is added even when no operation branch matched, leaving every row null.
			addColumn(result, name);
		}
		return null;
	}
}
