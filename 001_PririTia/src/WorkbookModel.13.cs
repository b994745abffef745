/*
 * Appends a table of typed columns to a worksheet in an Excel workbook, then separately refreshes
 * the workbook's pivot tables. The first struct, lm, takes one of two paths: it either joins the
 * incoming table with the sheet's existing range and writes the joined table back asynchronously,
 * or it writes each incoming column directly below the used range. Both paths cap output at the
 * workbook's row and column limits and return a message string, which is null on success. The
 * second struct, ln, waits on a synchronization context when needed and then refreshes the pivot
 * tables on every worksheet, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using ExcelDna.Integration;

namespace PririTia
{
	internal partial class WorkbookModel
	{
		private partial struct lm : IAsyncStateMachine
		{
			/// <summary>
			/// Marks the machine finished (state -2) and completes the task with the given message;
			/// a null result means no problem was reported.
			/// </summary>
			private void Finish(string result)
			{
				hju = -2;
				hjv.SetResult(result);
			}

			void IAsyncStateMachine.MoveNext()
			{
				int rowCount = 0;
				int columnCount = 0;
				string message = null;
				_Worksheet sheet = null;
				// State -1 means the first entry, while 0 and 1 mean resuming after the join await
				// or the write await, so the casted check on state being greater than 1 selects
				// the first-entry work.
				int state = hju;
				WorkbookModel owner = hjw;
				string result;
				try
				{
					int firstColumn;
					int headerRow;
					int lastColumn;
					int lastRow;
					if ((uint)state > 1u)
					{
						// The column and row caps start at the modern worksheet limits of 16384
						// and 1048576 and become 256 and 65536 in compatibility mode; hjx records
						// whether anything had to be cut off.
						hjx = false;
						rowCount = AeVjky.RowCount;
						columnCount = AeVjky.ColumnNames.Count;
						hjy = 16384;
						hjz = 1048576;
						try
						{
							// If reading the compatibility flag throws, the error is logged and
							// the larger limits stay in force.
							if (owner.ExcelWorkbook.Excel8CompatibilityMode)
							{
								hjy = 256;
								hjz = 65536;
							}
						}
						catch (Exception ex)
						{
							aeCore.Ae1qBky(aeCore.g[1356], ex);
						}
						if (string.IsNullOrEmpty(AeX0k6xV))
						{
							Finish(aeCore.g[1357]);
							return;
						}
						// An empty anchor falls back to a default, while a given one is uppercased
						// and has g[169] removed before it is validated and split into its
						// starting column and header row.
						if (string.IsNullOrEmpty(AeK2zyK))
						{
							AeK2zyK = aeCore.g[345];
						}
						else
						{
							AeK2zyK = AeK2zyK.ToUpper().Replace(aeCore.g[169], string.Empty);
						}
						if (!aeCore.AeXGJz(AeK2zyK))
						{
							Finish(aeCore.g[1358]);
							return;
						}
						aeCore.Ae3q4kXw(AeK2zyK, out firstColumn, out headerRow);
						// With no rows to write, the method finishes with a null message and never
						// touches Excel.
						if (rowCount == 0)
						{
							Finish(null);
							return;
						}
						message = null;
					}
					try
					{
						if ((uint)state > 1u)
						{
							hka = (Application)ExcelDnaUtil.Application;
						}
						try
						{
							try
							{
								bool viaTable = true;
								if ((uint)state > 1u)
								{
									// Ae8xv9b is paired with AebYQ in the finally block below,
									// which runs only when the method is not suspended at an
									// await.
									aeCore.Ae8xv9b(hka);
									sheet = owner.GetOrAddSheet(AeX0k6xV);
									hkb = sheet.Name;
									// The join path is used when AevZY2b or AevWYK is set;
									// otherwise the columns are written cell range by cell range.
									viaTable = AevZY2b || AevWYK;
								}
								if (viaTable)
								{
									try
									{
										TaskAwaiter<string> awaiter;
										// On resume, the saved awaiter is taken back from hkd and
										// the field is cleared before the state returns to -1.
										if (state == 1)
										{
											awaiter = hkd;
											hkd = default(TaskAwaiter<string>);
											state = hju = -1;
										}
										else
										{
											if (state == 0)
											{
												awaiter = hkd;
												hkd = default(TaskAwaiter<string>);
												state = hju = -1;
											}
											else
											{
												aeTable sheetTable = owner.ReadRangeTable(sheet, AeK2zyK, null, false, false);
												List<string> keyColumns = new List<string>();
												int count = AeVjky.ColumnNames.Count;
												for (int n = 0; n < count; n++)
												{
													// Only columns whose type is Ae5KUMNDQ or Ae4aO9DPx
													// and whose label is non-empty become join keys.
													if ((AeVjky.GetColumnType(n) == aeCore.Ae4vJ7G.Ae5KUMNDQ || AeVjky.GetColumnType(n) == aeCore.Ae4vJ7G.Ae4aO9DPx) && !string.IsNullOrEmpty(AeVjky.GetColumnLabel(n)))
													{
														keyColumns.Add(AeVjky.GetColumnLabel(n));
													}
												}
												bool request = true;
												bool requestProp = true;
												bool requestLength = false;
												bool requestValue = false;
												WorkbookPane.AggregateFunction formula = WorkbookPane.AggregateFunction.Aex8z5z6w;
												WorkbookPane.AggregateFunction extra = WorkbookPane.AggregateFunction.Ae1vb6bK;
												WorkbookPane.AggregateFunction async = WorkbookPane.AggregateFunction.Aex8z5z6w;
												// AevWYK switches all three aggregate functions
												// passed to the join.
												if (AevWYK)
												{
													formula = WorkbookPane.AggregateFunction.Aexj8k7y;
													extra = WorkbookPane.AggregateFunction.Ae4v7gvb;
													async = WorkbookPane.AggregateFunction.Aexj8k7y;
												}
												// The join fills hkc, which is kept in a field so it
												// survives the suspension until the write step uses
												// it.
												hkc = new aeTable();
												awaiter = sheetTable.JoinTable(AeVjky, hkc, keyColumns, request, requestProp, requestLength, requestValue, formula, extra, async, cts).GetAwaiter();
												if (!awaiter.IsCompleted)
												{
													state = hju = 0;
													hkd = awaiter;
													// Setting the state to 0 before suspending makes the
													// next MoveNext skip setup and resume at the join
													// result.
													hjv.AwaitUnsafeOnCompleted(ref awaiter, ref this);
													return;
												}
											}
											message = awaiter.GetResult();
											awaiter = owner.WriteTableToWorksheetAsync(hkb, AeK2zyK, bAddTime: false, bAppend: false, bOptDate: true, bRecalc: false, hkc, bTextCol: false, bIfExists: false, bInsertCol: false, null, bUseConverters: false, cts).GetAwaiter();
											if (!awaiter.IsCompleted)
											{
												// State 1 resumes straight at the write result,
												// which becomes the message, and hkc is then
												// released.
												state = hju = 1;
												hkd = awaiter;
												hjv.AwaitUnsafeOnCompleted(ref awaiter, ref this);
												return;
											}
										}
										message = awaiter.GetResult();
										hkc = null;
									}
									catch (Exception ex)
									{
										aeCore.Ae1qBky(aeCore.g[1359], ex);
										message = "!Exception " + aeCore.g[1360] + aeCore.MessageSeparator + ex.Message;
									}
								}
								else
								{
									// Fetches the existing range's bounds, which fix the first
									// column, the header row and the last used row and column.
									owner.GetRangeBounds(sheet, AeK2zyK, bAddTime: false, bAppend: false, out firstColumn, out headerRow, out lastColumn, out lastRow);
									int sampleEndRow = lastRow;
									// Only up to ten rows below the header are read to infer the
									// existing columns; for example, headerRow 5 with lastRow 500
									// reads through row 15.
									if (sampleEndRow > headerRow + 10)
									{
										sampleEndRow = headerRow + 10;
									}
									string sampleEnd = aeCore.Ae6jwK2w(lastColumn) + sampleEndRow.ToString();
									dynamic values = sheet.Range[AeK2zyK, sampleEnd].Value;
									// The Value of a single cell is a scalar and an empty range
									// gives null, so both are wrapped in a 1×1 array before the
									// table is built.
									if (values == null)
									{
										values = new object[1, 1] { { null } };
									}
									else if (!values.GetType().IsArray)
									{
										values = new object[1, 1] { { values } };
									}
									aeTable sheetTable = new aeTable(values, true);
									if (rowCount > 0)
									{
										// New columns go immediately right of the existing ones,
										// and new rows start just below the last used row.
										int nextColumn = firstColumn + sheetTable.ColumnNames.Count;
										int firstDataRow = lastRow + 1;
										int rowsToWrite = AeVjky.RowCount;
										// Rows are clipped at the row cap; for example,
										// firstDataRow 1048000 with 1000 rows would end at
										// 1048999, so rowsToWrite becomes 577 and the truncation
										// flag is set.
										if (firstDataRow + rowsToWrite - 1 > hjz)
										{
											rowsToWrite = hjz - firstDataRow + 1;
											hjx = true;
										}
										try
										{
											// One single-column buffer is reused for every column,
											// and only its first rowsToWrite slots are filled each
											// time.
											object[,] buffer = new object[rowsToWrite, 1];
											for (int i = 0; i < columnCount; i++)
											{
												int targetColumn = nextColumn;
												int existingCount = sheetTable.ColumnNames.Count;
												List<string> newNames = new List<string>();
												foreach (int key in AeVjky.ColumnNames.Keys)
												{
													string name = AeVjky.ColumnNames[key];
													// Repeated names get a "*" appended until they are
													// unique, so "A","A" becomes "A","A*"; this lets
													// positions line up with the existing sheet's names,
													// which are suffixed the same way.
													while (newNames.Contains(name))
													{
														name += "*";
													}
													newNames.Add(name);
												}
												List<string> existingNames = new List<string>();
												foreach (int key in sheetTable.ColumnNames.Keys)
												{
													string name = sheetTable.ColumnNames[key];
													while (existingNames.Contains(name))
													{
														name += "*";
													}
													existingNames.Add(name);
												}
												for (int j = 0; j < existingCount; j++)
												{
													// An incoming column reuses an existing column when
													// the names match and either the types are equal or
													// one side has type Ae4baA.
													if (newNames[i] == existingNames[j] && (AeVjky.GetColumnType(i) == sheetTable.GetColumnType(j) || AeVjky.GetColumnType(i) == aeCore.Ae4vJ7G.Ae4baA || sheetTable.GetColumnType(j) == aeCore.Ae4vJ7G.Ae4baA))
													{
														targetColumn = firstColumn + j;
														break;
													}
												}
												// Columns that would land past the column cap are
												// skipped and flagged rather than written.
												if (targetColumn > hjy)
												{
													hjx = true;
													continue;
												}
												// When no existing column matched, a text-formatted
												// header cell is written and the next free column
												// moves right.
												if (targetColumn == nextColumn)
												{
													string col = aeCore.Ae6jwK2w(nextColumn) + headerRow.ToString();
													Microsoft.Office.Interop.Excel.Range headerCell = sheet.Range[col, Type.Missing];
													headerCell.NumberFormat = char.ToString('@');
													headerCell.Value = AeVjky.GetColumnLabel(i);
													nextColumn++;
												}
												string startCell = aeCore.Ae6jwK2w(targetColumn) + firstDataRow.ToString();
												string endCell = aeCore.Ae6jwK2w(targetColumn) + (firstDataRow - 1 + rowsToWrite).ToString();
												Microsoft.Office.Interop.Excel.Range target = sheet.Range[startCell, endCell];
												int kind;
												// Type code 1 writes TextData, 2 writes NumberData
												// and 3 writes DateData; columns with no code get
												// nothing written.
												if (AeVjky.ColumnTypeCodes.TryGetValue(i, out kind))
												{
													if (kind == 1)
													{
														string[] texts = AeVjky.TextData[i];
														for (int k = 0; k < rowsToWrite; k++)
														{
															buffer[k, 0] = texts[k];
														}
														try
														{
															target.NumberFormat = char.ToString('@');
														}
														catch
														{
														}
														target.Value = buffer;
													}
													else if (kind == 2)
													{
														Microsoft.Office.Interop.Excel.Range firstCell = sheet.Range[startCell, startCell];
														string format = char.ToString('@');
														try
														{
															// The first target cell's current format is read; if
															// that fails, or if the cell holds a DateTime, it is
															// treated as text so that format g[1171] is applied.
															format = firstCell.NumberFormat;
														}
														catch
														{
															format = char.ToString('@');
														}
														object current = firstCell.Value;
														if (current != null && current.GetType() == typeof(DateTime))
														{
															format = char.ToString('@');
														}
														try
														{
															if (format == char.ToString('@'))
															{
																target.NumberFormat = aeCore.g[1171];
															}
														}
														catch
														{
														}
														firstCell = null;
														double?[] numbers = AeVjky.NumberData[i];
														for (int l = 0; l < rowsToWrite; l++)
														{
															buffer[l, 0] = numbers[l];
														}
														target.Value = buffer;
													}
													else if (kind == 3)
													{
														Microsoft.Office.Interop.Excel.Range firstCell = sheet.Range[startCell, startCell];
														string format = char.ToString('@');
														try
														{
															format = firstCell.NumberFormat;
														}
														catch
														{
															format = char.ToString('@');
														}
														try
														{
															if (format == char.ToString('@'))
															{
																target.NumberFormat = aeCore.g[1171];
															}
														}
														catch
														{
														}
														firstCell = null;
														DateTime?[] dates = AeVjky.DateData[i];
														for (int m = 0; m < rowsToWrite; m++)
														{
															buffer[m, 0] = dates[m];
														}
														target.Value = buffer;
													}
												}
												target = null;
											}
										}
										catch (Exception ex)
										{
											aeCore.Ae1qBky(aeCore.g[1361], ex);
											message = aeCore.g[1362] + aeCore.MessageSeparator + ex.Message;
										}
									}
								}
								// Dropping the COM references here lets Excel release the sheet
								// once the work is done.
								sheet = null;
								hkb = null;
							}
							catch (Exception ex)
							{
								aeCore.Ae1qBky(aeCore.g[1363], ex);
								message = "!Exception " + aeCore.g[1364] + aeCore.MessageSeparator + ex.Message;
							}
						}
						finally
						{
							// Skipped when the state is 0 or 1, so the pairing call does not run
							// while the method is only suspended at an await.
							if (state < 0)
							{
								aeCore.AebYQ(hka);
							}
						}
						hka = null;
					}
					catch (Exception ex)
					{
						aeCore.Ae1qBky(aeCore.g[1365], ex);
						message = "!Exception " + aeCore.g[1366] + aeCore.MessageSeparator + ex.Message;
					}
					// A truncation notice naming both limits is returned only when no other
					// message was produced.
					if (hjx && string.IsNullOrEmpty(message))
					{
						message = aeCore.g[1344] + hjy.ToString() + aeCore.g[1345] + hjz.ToString();
					}
					result = message;
				}
				catch (Exception exception)
				{
					hju = -2;
					hjv.SetException(exception);
					return;
				}
				Finish(result);
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
				hjv.SetStateMachine(stateMachine);
			}
		}

		[StructLayout(LayoutKind.Auto)]
		private struct ln : IAsyncStateMachine
		{
			/// <summary>
			/// Holds -1 while running, 0 while awaiting the synchronization context and -2 once
			/// complete.
			/// </summary>
			public int hke;

			public AsyncTaskMethodBuilder hkf;

			public WorkbookModel hkg;

			/// <summary>
			/// Collects the first pivot refresh error, cut to 100 characters; it is non-empty only
			/// after a failure and is cleared when the method ends.
			/// </summary>
			private string hkh;

			private SynchronizationContextAwaiter hki;

			void IAsyncStateMachine.MoveNext()
			{
				int state = hke;
				WorkbookModel owner = hkg;
				try
				{
					// The refresh runs only while owner.Ae9qJq4x is set, or when resuming from the
					// await.
					if (state == 0 || owner.Ae9qJq4x)
					{
						SynchronizationContextAwaiter awaiter = default(SynchronizationContextAwaiter);
						bool waited = false;
						if (state != 0)
						{
							hkh = null;
							// The method switches to the Ae6k6q7zK context unless aeCore.Ae8xbQZ
							// is set, and it suspends only if that awaiter is not already
							// complete.
							if (!aeCore.Ae8xbQZ)
							{
								awaiter = AsyncHelpers.GetAwaiter(aeCore.Ae6k6q7zK);
								if (!awaiter.IsCompleted)
								{
									hke = 0;
									hki = awaiter;
									hkf.AwaitOnCompleted(ref awaiter, ref this);
									return;
								}
								waited = true;
							}
						}
						else
						{
							awaiter = hki;
							hki = default(SynchronizationContextAwaiter);
							hke = -1;
							waited = true;
						}
						if (waited)
						{
							awaiter.GetResult();
						}
						foreach (object item in owner.ExcelWorkbook.Worksheets)
						{
							if (!(item is _Worksheet sheet))
							{
								continue;
							}
							try
							{
								// Worksheets whose names start with "ᴁ" are skipped.
								if (sheet == null || sheet.Name == null || !sheet.Name.StartsWith("ᴁ", StringComparison.Ordinal))
								{
									object pivots = sheet.PivotTables(Type.Missing);
									if (pivots != null)
									{
										PivotTables pivotTables = (PivotTables)pivots;
										// Pivot table indexing starts at 1, and the first failure
										// on a sheet ends that sheet's loop after recording its
										// message.
										for (int i = 1; i <= pivotTables.Count; i++)
										{
											try
											{
												pivotTables.Item(i).RefreshTable();
											}
											catch (Exception ex)
											{
												string text = ex.Message;
												if (text.Length > 100)
												{
													text = text.Substring(0, 100);
												}
												hkh = hkh + text + Environment.NewLine;
												break;
											}
										}
										pivotTables = null;
									}
								}
							}
							catch
							{
							}
							// Any recorded error clears Ae9qJq4x, so later calls skip the refresh
							// entirely, and stops the loop over the worksheets.
							if (!string.IsNullOrEmpty(hkh))
							{
								owner.Ae9qJq4x = false;
								break;
							}
						}
					}
				}
				catch (Exception exception)
				{
					hke = -2;
					hkh = null;
					hkf.SetException(exception);
					return;
				}
				hke = -2;
				hkh = null;
				hkf.SetResult();
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
				hkf.SetStateMachine(stateMachine);
			}
		}
	}
}
