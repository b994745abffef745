using System;
using System.Linq;
using System.ComponentModel;

namespace PririTia
{
	public partial class Aek3bw1q: INotifyPropertyChanged
	{
		private async System.Threading.Tasks.Task<string> Ae5xkzZ(string p, System.Threading.CancellationTokenSource cts) {
			
			// The working table is kept under this key; creating an empty one first means the
			// lookup below always finds a table, even on the first run.
			if(!Ae9kjWb.ContainsKey("ᴁ Current Table"))// new aeTable
			{
				Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
			}
			// All option values are read before the table is touched, so each option is read once
			// whichever branch runs.
			string direction = AexyyQ(aeCore.g[840]);// rows or columns
			string rowSelection = AexyyQ(aeCore.g[841]) ?? string.Empty;// row selection
			int rowNumber = AeJ1gQ2k(aeCore.g[839]);// row number
			var operation = AeJQq5b(AexyyQ(aeCore.g[629]));// rollup operation
			string rollupGroup = AexyyQ(aeCore.g[842]);// rollup group
			string summaryLabel = AexyyQ(aeCore.g[627]);// summary by
			bool retainSource = AeQ1qQW(aeCore.g[843]);// retain source table
			// Everything below works on the table stored under this key. On success it is replaced
			// by a new table holding the summary, and null is returned.
			if(Ae9kjWb!=null && Ae9kjWb.TryGetValue("ᴁ Current Table", out var table))
			{
				int rowCount = table.Aekjgx;// row count
				
				// find the first empty column and the first text column
				int emptyColumn = -1;// an empty column id
				int textColumn = -1; // a text column id
				
				// Column kinds come from AeXx7zb: 0 empty, 1 text, 2 numeric, 3 date. Only the
				// first empty column and the first text column are kept, because only one label
				// column is needed.
				foreach(var i in table.AeXx7zb.Keys)
				{
					if(table.AeXx7zb[i] == 0 && emptyColumn < 0)
					{
						emptyColumn = i;
					}
					else if(table.AeXx7zb[i] == 1 && textColumn < 0)
					{
						textColumn = i;
					}
				}
				
				// without a text column, the first empty column holds the labels
				if (textColumn == -1 && emptyColumn > -1)
				{
					table.AeX9xvk(emptyColumn, new string[table.Aekjgx]);
				}
				
				// determine the numeric columns that will be used for the rollup
				var numericColumns = new System.Collections.Generic.List<int>();
				// Numeric columns are gathered in key order. In the columns direction, the
				// selection indexes are positions in this list, not column ids.
				foreach(var i in table.AeXx7zb.Keys)
				{
					if(table.AeXx7zb[i]==2) //numeric
					{
						numericColumns.Add(i);
					}
				}
				
				int numericCount = numericColumns.Count(); //number of numeric columns
				
				// The cancel text g[47] is returned at every check. A null return means the work
				// finished.
				if(cts.IsCancellationRequested)//if cancel button has been clicked
				{
					// Yielding makes the method actually asynchronous before it returns the cancel
					// text.
					await System.Threading.Tasks.Task.Yield();
					return aeCore.g[47];
				}
				
				// Rows direction: each numeric column is reduced over a span of rows, giving one
				// summary row.
				if (direction==aeCore.g[844]) // if rows
				{
					// Capping the count at the number of rows keeps the row spans and buffer spans
					// inside the table.
					if (rowNumber>rowCount)
					{
						rowNumber=rowCount;
					}

					// determine the selected rows (si to ei)
					var startIndex = 0; // start index
					// [startIndex, endIndex) is the span that gets summarised. [bufferStart,
					// bufferEnd) is the span copied when the source is not kept. With no prefix,
					// every row is summarised and the buffer is empty, so the new table holds only
					// the summary row.
					var endIndex = rowCount;// end index
					var bufferStart = rowCount; // buffer start
					var bufferEnd = rowCount; // buffer end
					// Worked example with 10 rows and rowNumber 3: top_ summarises rows 0-2 and
					// keeps 3-9; bottom_ summarises 7-9 and keeps 0-6; neg_ summarises 3-9 and
					// keeps 0-2; pos_ summarises 0-6 and keeps 7-9.
					if (rowSelection.StartsWith(aeCore.g[425])) // top_
					{
						endIndex = rowNumber; 
						bufferStart = rowNumber;
					}
					else if(rowSelection.StartsWith(aeCore.g[428])) // bottom_
					{
						startIndex = rowCount-rowNumber;
						bufferStart = 0;
						bufferEnd = rowCount-rowNumber;
					} 
					else if(rowSelection.StartsWith(aeCore.g[845])) // neg_
					{
						startIndex = rowNumber;
						bufferStart = 0;
						bufferEnd = rowNumber;
					}
					else if(rowSelection.StartsWith(aeCore.g[846])) // pos_
					{
						endIndex = rowCount-rowNumber;
						bufferStart = endIndex;
					}
				
					
					// for columns
					// create a new array for the values with each column
					var results = new double?[table.Aej0v9y5g.Count];
					// This variant skips nulls and zeros and keeps the first value that is
					// neither.
					if (operation==Aek3bw1q.AeJb1qK.AexQQ0j) // type first
					{
					
						
						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
							// create a new array for the values with each column
							var selectedValue = table.Ae1jY7gY[i];// current variable
							double? found = null;
							//loop through the selected cells in the column
							for(var n = startIndex; n<endIndex;n++)
							{
								// take the first non-zero value
								if(selectedValue[n]!=null && selectedValue[n] != 0)
								{
									found = selectedValue[n];
									
									break;
									
								}
							}
							results[i] = found;
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AeX6k6zB) //type last
					{
						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
							// create a new array for the values with each column
							
							var selectedValue = table.Ae1jY7gY[i];// current variable
							double? found = null;
							//loop through the selected cells in the column
							for(var n = startIndex; n<endIndex; n++)
							{
								if(selectedValue[n]!=null && selectedValue[n] != 0) {
									  found = selectedValue[n];
								}
							}
							results[i] = found;
							
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								
								return aeCore.g[47];
							}
						}
					}				
					else if(operation==Aek3bw1q.AeJb1qK.AeVk6y9v) //type first
					{

						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
						// create a new array for the values with each column
							var selectedValue = table.Ae1jY7gY[i];// current variable
							// take the first value
							results[i] = selectedValue[startIndex];
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
							
						}
					}				
					else if(operation==Aek3bw1q.AeJb1qK.Ae3v4yv6z) //type last
					{
						
						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
						// create a new array for the values with each column
							var selectedValue = table.Ae1jY7gY[i];// current variable
							// take the last value
							results[i]= selectedValue[endIndex-1];
							
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AebzzZ) //sum
					{
						
						// for each point in the columns
						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
							// create a new array for the values with each column
							
							var selectedValue = table.Ae1jY7gY[i];// current variable
							// The sum starts as null, so a span of only nulls gives null instead
							// of 0.
							double? sum = null;
							//loop through the selected cells in the column
							for(var n = startIndex; n<endIndex; n++)
							{
								//add to the the sum
								if(selectedValue[n]!=null)
								{
									if(sum==null)
									{
										sum = selectedValue[n];
									}
									else
									{
										sum = sum+selectedValue[n];
									}	
								}
							}
							results[i] = sum;
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if (operation==Aek3bw1q.AeJb1qK.Ae0kyY0v) // mean
					{
						
						
						// for each point in the columns
						for(int j = 0; j<numericCount; j++)
						{
							var i = numericColumns[j];
							// create a new array for the values with each column
							
							var selectedValue = table.Ae1jY7gY[i];// current variable
							double? sum = null;
							var count = 0;
							//loop through the selected cells in the column
							for(int n = startIndex; n<endIndex;n++)
							{
								//add to the the sum
								if(selectedValue[n]!=null)
								{
									if(sum==null)
									{
										sum = selectedValue[n];
									}
									else
									{
										sum = sum+selectedValue[n];
									}
									
									//increment the count
									count = count + 1;
								}
								
							}
							// The mean is written only when at least one value was not null.
							// Otherwise the slot stays null.
							if(sum!=null && count>0)
							{
								results[i]=sum/count;
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AeVQKG) // median
					{
						
						
						// for each point in the columns
						for(var i=0; i<numericCount; i++)
						{
							// create a new array for the values with each column
							
							var values = new System.Collections.Generic.List<double?>();
							var n = numericColumns[i];
							var selectedValue = table.Ae1jY7gY[n];// current variable
							double? value = null;
							//loop through the selected cells in the column
							for(int j = startIndex; j<endIndex;j++)
							{
								value = selectedValue[j];
								if(value!=null)
								{
									values.Add(value);
								}
							}
							values.Sort();
							// Median of the sorted non-null values. For 4 values, middle is 1,
							// giving (v1+v2)/2. For 5 values, middle is 2, giving v2.
							if(values.Count>1)
							{
								if (values.Count%2==0)// if an even number of rows
								{
									var middle = values.Count/2-1;
									results[n] = (values[middle]+values[middle+1])/2;
								}
								else // odd number of rows
								{
									var middle = values.Count/2;
									results[n]=values[middle];
								}
								
							}
							else if(values.Count>0)
							{
								results[n] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae3vg7gB) // 25th percentile
					{
						
						
						// for each point in the columns
						for(int i=0; i<numericCount; i++)
						{
							// create a new array for the values with each column
							
							var values = new System.Collections.Generic.List<double>();
							double? value;
							var m = numericColumns[i];
							var selectedValue = table.Ae1jY7gY[m];// current variable
							
							//loop through the selected cells in the column
							for(int j = startIndex; j<endIndex;j++)
							{
								value = selectedValue[j];
								if(value!=null)
								{
									values.Add(value.Value);
								}
							}
							values.Sort();
							// Quartile interpolation: index=(n+2)/4-1 and fraction=((n+2)%4)/4.
							// For n=5, index is 0 and fraction is 0.75, giving v0+0.75*(v1-v0).
							// For n=6, index is 1 and fraction is 0, giving v1. With two values or
							// fewer, the smallest value is used.
							if(values.Count>2)
							{
								
								var index = (values.Count+2)/4-1;
								double spread = values[index+1]-values[index];
								double fraction = Convert.ToDouble((values.Count+2)%4)/4;
								results[m] = values[index]+fraction*spread;
								
							}
							else if(values.Count>0)
							{
								results[m] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae5vGg7y) // 75th percentile
					{
						
						
						// for each point in the columns
						for(int i=0; i<numericCount; i++)
						{
							// create a new array for the values with each column
							
							var values = new System.Collections.Generic.List<double>();
							double? value;
							int index;
							var m = numericColumns[i];
							var selectedValue = table.Ae1jY7gY[m];// current variable
							
							//loop through the selected cells in the column
							for(int j = startIndex; j<endIndex;j++)
							{
								value = selectedValue[j];
								if(value!=null)
								{
									values.Add(value.Value);
								}
							}
							values.Sort();
							// Upper quartile: index=(3n+2)/4-1 and fraction=((3n+2)%4)/4.
							// For n=5, index is 3 and fraction is 0.25, giving
							// v3+0.25*(v4-v3). Two values give the larger one and one value gives
							// itself.
							if(values.Count>2)
							{
								
								index = (3*values.Count+2)/4-1;
								double spread = values[index+1]-values[index];
								double fraction = Convert.ToDouble((3*values.Count+2)%4)/4;
								results[m] = values[index]+fraction*spread;
							}
							else if(values.Count>1)
							{
								results[m] = values[1];
							}
							else if(values.Count>0)
							{
								results[m] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae6kyWx) // min
					{
						
						// for each point in the columns
						for(var i=0; i<numericCount; i++)
						{
							var column = numericColumns[i];
							// create a new array for the values with each column
							
							var selectedValue = table.Ae1jY7gY[column];// current variable
							// Minimum and maximum start as null, so a column with no values in the
							// span stays null.
							double? minimum = null;
							//loop through the selected cells in the column
							for(var j = startIndex; j<endIndex;j++)
							{
								var value = selectedValue[j];
								if(value!=null)
								{
									if(minimum==null)
									{
										minimum=value;
									}
									else
									{
										if(minimum>value && value!=null)
										{
											minimum=value;
										}
									}
								}	
							}
							results[column]=minimum;
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae1kY8wj) // max
					{
						
						// for each point in the columns
						for(var i=0; i<numericCount; i++)
						{
							var column = numericColumns[i];
							// create a new array for the values with each column
							
							var selectedValue = table.Ae1jY7gY[column];// current variable
							double? maximum = null;
							//loop through the selected cells in the column
							for(int j = startIndex; j<endIndex;j++)
							{
								var value = selectedValue[j];
								if(value!=null)
								{
									if(maximum==null)
									{
										maximum=value;
									}
									else
									{
										if(maximum<value && value!=null)
										{
											maximum=value;
										}
									}
								}
								
							}
							results[column]=maximum;
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Aev7k5yX) // count
					{
						
						// for each point in the columns
						for(var i=0; i<numericCount; i++)
						{
							var column = numericColumns[i];
							
							var selectedValue = table.Ae1jY7gY[column];// current variable
							int count = 0;
							//loop through the selected cells in the column
							for(var j = startIndex; j<endIndex;j++)
							{
								//increment the count
								if(selectedValue[j]!=null)
								{
									count++;
								}
							}
							// Counts are stored as double? so they can sit in the same result
							// array as the other operations. A span with no values gives 0, not
							// null.
							results[column] = count;
							
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Aej3w7w3y) // 1 count
					{
						
						// for each point in the columns
						for(var i=0; i<numericCount; i++)
						{
							var column = numericColumns[i];
							
							var selectedValue = table.Ae1jY7gY[column];// current variable
							int count = 0;
							//loop through the selected cells in the column
							for(var j = startIndex; j<endIndex;j++)
							{
								//increment the count
								if(selectedValue[j]!=null)
								{
									count++;
								}
							}
							results[column] = count;
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AexKz9j) // count distinct
					{
						
						
						// for each point in the columns
						for(int i = 0; i<numericCount; i++)
						{
							var column= numericColumns[i];
							
							var selectedValue = table.Ae1jY7gY[column];// current variable
							// Distinct values are compared by exact double equality, so values
							// that differ only by rounding count separately.
							var distinct = new System.Collections.Generic.List<double?>();
							//loop through the selected cells in the column
							for(var j = startIndex; j<endIndex;j++)
							{
								
								var value = selectedValue[j];
								if(value!=null && !distinct.Contains(value))
								{
									distinct.Add(value);
								}
								
							}
							results[column] = distinct.Count();
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
						
						
						// refresh buffer
						if(retainSource)
						{
							var newTable = new aeTable(this);
							var newRowCount = rowCount+1;
							var offset = 0;
							var summaryRow = newRowCount-1;
							// With about_, the summary goes into row 0 and every copied row shifts
							// down by one. Otherwise the summary is the last row.
							if(rollupGroup==aeCore.g[847])//about_
							{
								offset = 1;
								summaryRow = 0;
							}
							// Only the first text column gets the summary label. Other text
							// columns leave the summary row null.
							bool labelPending=true;// flag to head op buffer at top of every column selected
							foreach(var columnId in table.AeXx7zb.Keys)
							{
								if(table.AeXx7zb[columnId] == 1)
								{
									var table_col = table.Aexb7vX[columnId];
									var texts = new string[newRowCount];
									for(int i = 0; i<rowCount; i++)
									{
										texts[i+offset] = table_col[i];
									}
									
									if(labelPending)
									{
										texts[summaryRow] =  summaryLabel;
										labelPending=false;
									}
									// Columns keep their source names, taken from AekQ3qy.
									newTable.addColumn(texts, table.AekQ3qy(columnId));
									if(cts.IsCancellationRequested)//if cancel button has been clicked
									{
										return aeCore.g[47];
									}
								}
								else if(table.AeXx7zb[columnId] == 2)
								{
									var selectedValue = table.Ae1jY7gY[columnId];
									var numbers = new double?[newRowCount];
									for(int i = 0; i<rowCount; i++)
									{
										numbers[i+offset] = selectedValue[i];
									}
									numbers[summaryRow] = results[columnId];
									newTable.addColumn(numbers, table.AekQ3qy(columnId));
									if(cts.IsCancellationRequested)//if cancel button has been clicked
									{
										return aeCore.g[47];
									}
								}
								else if (table.AeXx7zb[columnId]== 3)
								{
									var selectedValue = table.AeXbXx[columnId];
									var dates = new DateTime?[newRowCount];
									for(int i = 0; i<rowCount; i++)
									{
										dates[i+offset] = selectedValue[i];
									}
									newTable.addColumn(dates, table.AekQ3qy(columnId));
									if(cts.IsCancellationRequested)//if cancel button has been clicked
									{
										return aeCore.g[47];
									}
								}
								else{
									// Columns of any other kind are recreated without data, so the
									// column layout stays the same.
									newTable.AeXzKW(table.AekQ3qy(columnId));	
								}
							}
							Ae9kjWb["ᴁ Current Table"] = newTable;
						}
						else {	// new 
							
							var newTable = new aeTable(this);
							// The trimmed table holds the buffer rows plus one summary row. In the
							// 10-row top_ example that is 7+1=8 rows.
							var newRowCount = (bufferEnd-bufferStart+1);
							var offset = 0;
							var summaryRow = newRowCount-1;
							if(rollupGroup==aeCore.g[847])//about_
							{
								offset = 1;
								summaryRow = 0;
							}
							bool labelPending = true;
							foreach(var columnId in table.AeXx7zb.Keys)
							{
								if (table.AeXx7zb[columnId] == 1)
								{
								var table_col = table.Aexb7vX[columnId];
								var numbers = new string[newRowCount];
								// target starts at offset, so with about_ the copied rows begin at
								// row 1, below the summary.
								var target = offset;
								for(int i = bufferStart; i<bufferEnd; i++)
								{
									numbers[target] = table_col[i];
									target++;
								}
								if(labelPending)
								{
									numbers[summaryRow] = summaryLabel;
									labelPending=false;
								}
								newTable.addColumn(numbers, table.AekQ3qy(columnId));
								if(cts.IsCancellationRequested)//if cancel button has been clicked
								{
									return aeCore.g[47];
								}
								
								}
								else if (table.AeXx7zb[columnId] == 2)
								{
									var source = table.Ae1jY7gY[columnId];
									var numbers = new double?[newRowCount];
									var target = offset;
									for(int i = bufferStart; i<bufferEnd; i++)
									{
										numbers[target] = source[i];
										target++;
									}
									numbers[summaryRow] = results[columnId];
									newTable.addColumn(numbers, table.AekQ3qy(columnId));
									if(cts.IsCancellationRequested)//if cancel button has been clicked
									{
										return aeCore.g[47];
									}
								}
								else if (table.AeXx7zb[columnId] == 3)
								{
									var source = table.AeXbXx[columnId];
									var dates = new DateTime?[newRowCount];
									var target = offset;
									for(int i = bufferStart; i<bufferEnd; i++)
									{
									
										dates[target] = source[i];
										target++;
									}
									newTable.addColumn(dates, table.AekQ3qy(columnId));
									if(cts.IsCancellationRequested)//if cancel button has been clicked
									{
										return aeCore.g[47];
									}
								} else {
									newTable.AeXzKW(table.AekQ3qy(columnId));	
								}
							}
							
							Ae9kjWb["ᴁ Current Table"] = newTable;
						}
				}
				else // if cols
				{
					// Columns direction: each row is reduced over a span of positions in
					// numericColumns, giving one summary column with one value per row.
					if (rowNumber >numericCount)
					{
						
						rowNumber=numericCount;
					}
					
					//determine the selected columns (si to ei)
					var startIndex = 0; // start index
					var endIndex = numericCount;// end index
					var bufferStart = numericCount; // buffer start
					var bufferEnd = numericCount; // buffer end
					if (rowSelection.StartsWith(aeCore.g[425])) // top_
					{
						endIndex = rowNumber; 
						bufferStart = rowNumber;
					}
					else if(rowSelection.StartsWith(aeCore.g[428])) // bottom_
					{
						startIndex = numericCount-rowNumber;
						bufferStart = 0;
						bufferEnd = numericCount-rowNumber;
					} 
					else if(rowSelection.StartsWith(aeCore.g[845])) // neg_
					{
						startIndex = rowNumber;
						bufferStart = 0;
						bufferEnd = rowNumber;
					}
					else if(rowSelection.StartsWith(aeCore.g[846])) // pos_
					{
						endIndex = numericCount-rowNumber;
						bufferStart = endIndex;
					}
					
					
					// for rows
					// create a new array for each row in the selected column buffer
					var results = new double?[rowCount];
					if (operation==Aek3bw1q.AeJb1qK.AexQQ0j) // type first
					{
						// for each point in the rows
						for(int j = 0; j<rowCount; j++)
						{
							// loop through the selected cells in the row
							for(int n = startIndex; n<endIndex; n++)
							{
								int columnId= numericColumns[n];
								var selectedValue = table.Ae1jY7gY[columnId];// current variable
								// take the first non-zero value
								if(selectedValue[j]!=null && selectedValue[j] != 0)
								{
									results[j] = selectedValue[j];
									break;
									
								}
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AeX6k6zB) //type last
					{
						for(int j = 0; j<rowCount; j++)
						{
							
							for(int n = startIndex; n<endIndex; n++)
							{
								int columnId = numericColumns[n];
								var selectedValue = table.Ae1jY7gY[columnId];// current variable
								// keep the last non-zero value
								if(selectedValue[j]!=null && selectedValue[j] != 0)
								{
									results[j] = selectedValue[j];
								}
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}	
					else if(operation==Aek3bw1q.AeJb1qK.AeVk6y9v) //type first
					{
						for(int j = 0; j<rowCount; j++)
						{
							// startIndex and endIndex-1 are list positions, which map to column
							// ids through numericColumns.
							var position = startIndex;
							int selectedValue = numericColumns[position];
							var selected_col = table.Ae1jY7gY[selectedValue];// current variable
							// take the first value
							results[j] = selected_col[j];
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}	
					else if(operation==Aek3bw1q.AeJb1qK.Ae3v4yv6z) //type last
					{
						for(int j = 0; j<rowCount; j++)
						{
							var position = endIndex-1;
							int selectedValue = numericColumns[position];
							var selected_col = table.Ae1jY7gY[selectedValue];// current variable
							// take the last value
							results[j] = selected_col[j];
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AebzzZ) //sum
					{
						// for each point in the rows
						
						for(int n = startIndex; n<endIndex; n++)
						{
							int selectedValue = numericColumns[n];
							var selected_col = table.Ae1jY7gY[selectedValue];// current variable
							
							//loop through the selected cells in the column
							for(int j = 0; j<rowCount; j++)
							{
				
								if(selected_col[j]!=null)
								{
									if(results[j]==null)
									{
										results[j] = selected_col[j];
									}
									else
									{
										results[j] = results[j]+selected_col[j];
									}
								}
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if (operation==Aek3bw1q.AeJb1qK.Ae0kyY0v) // mean
					{
						
						
						// for each point in the rows
						var counts = new int[rowCount];
						for(int n = startIndex; n<endIndex; n++)
						{
							int selectedValue = numericColumns[n];
							var selected_col = table.Ae1jY7gY[selectedValue];// current variable
							//loop through the selected cells in the column
							for(int j = 0; j<rowCount;j++)
							{
								if(selected_col[j]!=null)
								{
									if(results[j]==null)
									{
										results[j]=selected_col[j];
									}
									else
									{
										results[j]=results[j]+selected_col[j];
									}
									counts[j]=counts[j]+1;
								}
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
						for(int j = 0; j<rowCount;j++)
						{
							if(results[j]!=null && counts[j]>0)
							{
								results[j]=results[j]/counts[j];
							}
						}
						
					}
					else if(operation==Aek3bw1q.AeJb1qK.AeVQKG) // median
					{
						
						
						// for each point in the rows
						for(var j=0; j<rowCount; j++)
						{
							// create a new array for the values with each row
							
							System.Collections.Generic.List<double?> values= new System.Collections.Generic.List<double?>();
							for(int n = startIndex; n<endIndex;n++)
							{
								int columnId = numericColumns[n];
								var column = table.Ae1jY7gY[columnId];
								double? value = column[j];
								if(value!=null)
								{
									values.Add(value);
								}
							}
							values.Sort();
							if(values.Count>1)
							{
								if (values.Count%2==0)// if an even number of rows
								{
									var middle = values.Count/2-1;
									results[j] = (values[middle]+values[middle+1])/2;
								}
								else // odd number of rows
								{
									var middle = values.Count/2;
									results[j]=values[middle];
								}
								
							}
							else if(values.Count==1)
							{
								results[j] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae3vg7gB) // 25th percentile
					{
						
						
						// for each point in the rows
						for(var j=0; j<rowCount; j++)
						{
							// create a new array for the values with each row
							
							var values= new System.Collections.Generic.List<double>();
							double? value;
							
							//loop through the selected cells in the column
							for(int n = startIndex; n<endIndex;n++)
							{
								int columnId = numericColumns[n];
								var column = table.Ae1jY7gY[columnId];
								value = column[j];
								if(value!=null)
								{
									values.Add(value.Value);
								}
							}
							values.Sort();
							if(values.Count>2)
							{
								
								var index = (values.Count+2)/4-1;
								double spread = values[index+1]-values[index];
								double fraction = Convert.ToDouble((values.Count+2)%4)/4;
								results[j] = values[index]+fraction*spread;
								
							}
							else if(values.Count>0)
							{
								results[j] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae5vGg7y) // 75th percentile
					{
						
						
						// for each point in the rows
						for(var j=0; j<rowCount; j++)
						{
							// create a new array for the values with each row
							
							var values= new System.Collections.Generic.List<double>();
							double? value;
							int index;
							
							//loop through the selected cells in the column
							for(int n = startIndex; n<endIndex;n++)
							{
								int columnId = numericColumns[n];
								var column = table.Ae1jY7gY[columnId];
								value = column[j];
								if(value!=null)
								{
									values.Add(value.Value);
								}
							}
							values.Sort();
							if(values.Count>2)
							{
								index = (3*values.Count+2)/4-1;
								double spread = values[index+1]-values[index];
								double fraction = Convert.ToDouble((3*values.Count+2)%4)/4;
								results[j] = values[index]+fraction*spread;
							}
							else if(values.Count>1)
							{
								results[j] = values[1];
							}
							else if(values.Count>0)
							{
								results[j] = values[0];
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae6kyWx) // min
					{
						for(var n=startIndex; n<endIndex; n++)
						{
							int columnId = numericColumns[n];
							var selectedValue = table.Ae1jY7gY[columnId];// current variable
							
							//loop through the selected cells in the row
							for(int j = 0; j<rowCount; j++)
							{
								
								if(selectedValue[j]!=null)
								{
									if(results[j]==null)
									{
										results[j]=selectedValue[j];
									}
									else
									{
										if(results[j]>selectedValue[j] && selectedValue[j]!=null)
										{
											results[j]=selectedValue[j];
										}
									}
								}	
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Ae1kY8wj) // max
					{
				
						for(var n=startIndex; n<endIndex; n++)
						{
							int columnId = numericColumns[n];
							var selectedValue = table.Ae1jY7gY[columnId];// current variable
							//loop through the selected cells in the column
							for(int j = 0; j<rowCount; j++)
							{
								if(selectedValue[j]!=null)
								{
									if(results[j]==null)
									{
										results[j]=selectedValue[j];
									}
									else
									{
										if(results[j]<selectedValue[j] && selectedValue[j]!=null)
										{
											results[j]=selectedValue[j];
										}
									}
								}
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Aev7k5yX) // count
					{
						for(var n=startIndex; n<endIndex; n++)
						{
							int columnId = numericColumns[n];
							var selectedValue = table.Ae1jY7gY[columnId];// current variable
							//loop through the selected cells in the column
							for(int j = 0; j<rowCount;j++)
							{
								// On the first selected column each row's count is set to 0, so
								// rows with no values get 0 instead of null. An empty span leaves
								// every result null.
								if(n==startIndex)
								{
									results[j] = 0;
								}
								if(selectedValue[j]!=null)
								{
									results[j]=results[j]+1;
								}	
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.Aej3w7w3y) // 1 count
					{
						
						for(var n=startIndex; n<endIndex; n++)
						{
							int columnId = numericColumns[n];
							var selectedValue = table.Ae1jY7gY[columnId];// current variable
							//loop through the selected cells in the column
							for(var j = 0; j<rowCount; j++)
							{
								if(n==startIndex)
								{
									results[j] = 0;
								}
								if(selectedValue[j]!=null)
								{
									results[j]=results[j]+1;
								}
								
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					else if(operation==Aek3bw1q.AeJb1qK.AexKz9j) // count distinct
					{
						
						
						// for each point in the rows
						for(int j = 0; j<rowCount; j++)
						{
							// create a new array for the values with each column
							var distinct = new System.Collections.Generic.List<double?>();
							
							//loop through the selected cells in the column
							for(int n = startIndex; n<endIndex;n++)
							{
								int columnId = numericColumns[n];
								var selectedValue = table.Ae1jY7gY[columnId];// current variable
								if(selectedValue[j]!=null && !distinct.Contains(selectedValue[j]))
								{
									distinct.Add(selectedValue[j]);
								}
								
							}
							results[j] = distinct.Count();
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
					}
					
				// buffer refresh
					if(retainSource) // if source table retained
					{
						// With about_, the summary column goes where the first numeric column is,
						// through AexKYQ. Otherwise it is appended after all the columns. The
						// source table is changed in place.
						if(rollupGroup==aeCore.g[847] && numericCount>0)//about_
						{
							var firstColumn = numericColumns[0];
							table.AexKYQ(firstColumn, results, summaryLabel);
						}
						else
						{
							table.addColumn(results, summaryLabel);
						}
						Ae9kjWb["ᴁ Current Table"] = table;
					}
					else 
					{
						
						var newTable = new aeTable(this);
						// firstColumn and lastColumn are column ids that bound the kept numeric
						// columns. Both start at the column count, so the range only narrows when
						// the buffer holds columns.
						var firstColumn = table.Aej0v9y5g.Count;
						var lastColumn = table.Aej0v9y5g.Count;
						if(bufferStart<bufferEnd)
						{
							firstColumn = numericColumns[bufferStart];
						}
						// bufferEnd is at most numericCount, so bufferEnd-1 picks the last kept
						// position. When no prefix matched, bufferEnd equals bufferStart.
						if(bufferStart<bufferEnd)
						{
							lastColumn = numericColumns[bufferEnd-1];
						}
						bool resultPending= true;
						foreach(var i in table.AeXx7zb.Keys)
						{
							if (table.AeXx7zb[i] == 1)
							{
								
								newTable.addColumn(table.Aexb7vX[i], table.AekQ3qy(i));
							}
							else if (table.AeXx7zb[i] == 2)
							{
								// With about_, the summary column goes in before the first numeric
								// column. Otherwise it is appended after the loop.
								if(resultPending && rollupGroup==aeCore.g[847])
								{
									newTable.addColumn(results, summaryLabel);
									resultPending=false;
								}
								// Numeric columns are kept only when their id falls inside the
								// kept range. Text and date columns are always copied whole.
								if(i>= firstColumn && i<=lastColumn)
								{
									newTable.addColumn(table.Ae1jY7gY[i], table.AekQ3qy(i));
								}
							}
							else if (table.AeXx7zb[i] == 3)
							{
								newTable.addColumn(table.AeXbXx[i], table.AekQ3qy(i));
							}
							else{
								newTable.AeXzKW(table.AekQ3qy(i));	
							}
							if(cts.IsCancellationRequested)//if cancel button has been clicked
							{
								return aeCore.g[47];
							}
						}
						if(rollupGroup!=aeCore.g[847])//about_
						{
							newTable.addColumn(results, summaryLabel);
						}
						Ae9kjWb["ᴁ Current Table"] = newTable;
					}
				}
			}	
				
			return null;
		}
	
	}
}
