/*
 * These are async steps of a partial class. Each step reads its options through lookup helpers
 * such as Aex0yKK, AeQ4qq3x and Aeqv5vY, and works on the table stored in Ae3kJ6vk under "ᴁ
 * Current Table". Each returns null on success or an error text, and a leading '!' marks an error.
 * The steps do the following: replace chosen columns with group ranks; decode fetched JSON into a
 * new current table; load a table from a source picked by kind and mode; run a query locally or on
 * another database file; pass text columns to a table routine; and run a nested script or an
 * external program. Values that must outlive one step, such as a throttle timestamp and stored
 * column lists, go in Ae9jW4qV under keys prefixed "ᴁ".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using raldaDex = PririTia.raldaDex;
namespace PririTia{
    public partial class AekBvg:System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Replaces each chosen column with group ranks. A missing current table is created empty
        /// first, and a table with no rows ends the step with no error.
        /// </summary>
        async System.Threading.Tasks.Task<string> AeX4yQ8q(string step, System.Threading.CancellationTokenSource cts){if(!Ae3kJ6vk.ContainsKey("ᴁ Current Table")){Ae3kJ6vk.Add("ᴁ Current Table",new aeTable(this));}aeTable table=Ae3kJ6vk["ᴁ Current Table"];if(table.AekJbq==0){return null;}Dictionary<int,string> columnNames=table.AeJVy7y;Dictionary<int,int> columnTypes=table.AexJGg;bool byIndex=AeQ4qq3x(raldaDex.g[619]);System.Collections.Generic.List<int> columns=new System.Collections.Generic.List<int>(); int columnCount=table.AeJVy7y.Count;
            // By index, an index at or past the column count fails with the shared error text plus
            // the offending token. By name, matching ignores case through ToLower, and the first
            // unknown name fails the same way. A duplicated column is ranked twice.
            if(byIndex){foreach(string indexText in Aeqv5vY(raldaDex.g[574])){int index=raldaDex.AeJgjW(indexText);if(index < columnCount){columns.Add(index);}else{return raldaDex.g[648]+raldaDex.AekvV7k+indexText;}}}else{foreach(string columnName in Aeqv5vY(raldaDex.g[573])){bool found=false;for(int count=columnNames.Count,i=0;i<count;i++){if(columnName.ToLower()==columnNames[i].ToLower()){found=true;columns.Add(i);break;}}if(!found){return raldaDex.g[648]+raldaDex.AekvV7k+columnName;}}}
            // The group count defaults to 100 and can instead be the row count, 4, 10 or 100. An
            // order option starting with g[769] reverses the sort. Values are cloned before
            // sorting so the table's own array is untouched until the ranks are written back.
            string groupsOption=(Aex0yKK(raldaDex.g[768])??string.Empty),orderOption=Aex0yKK(raldaDex.g[620]);if(orderOption==null){orderOption= string.Empty;}bool reverseOrder=false;if(orderOption.StartsWith(raldaDex.g[769],StringComparison.OrdinalIgnoreCase)){reverseOrder=true;}int groups=100;if(groupsOption.Equals(raldaDex.g[770],StringComparison.OrdinalIgnoreCase)){groups=table.AekJbq;}else if(groupsOption.Equals(raldaDex.g[771],StringComparison.OrdinalIgnoreCase)){groups=4;}else if(groupsOption.Equals(raldaDex.g[772],StringComparison.OrdinalIgnoreCase)){groups=10;}else if(groupsOption.Equals(raldaDex.g[773],StringComparison.OrdinalIgnoreCase)){groups=100;}string error=null;System.Collections.Generic.List<int> order=new System.Collections.Generic.List<int>();foreach(int column in columns){if(column >= 0 && column < columnTypes.Count){if(columnTypes[column]==1){string[] textValues=(string[])table.Aexqkk(column).Clone();
                        // Aek1w7zY takes the array by ref and returns a list of row indexes. The
                        // loop below reads textValues[i] in sorted position and writes to
                        // ranks[order[i]], so order[i] is the source row of the i-th sorted value.
                        order= this. Aek1w7zY(ref textValues,reverseOrder); int sortedCount=order.Count;
                        // A sort that returns nothing ends the step quietly, and a partial order
                        // returns g[774]. The first sorted row gets rank 1. Each later row either
                        // takes the previous row's rank when equal (two nulls count as equal) or
                        // takes i*groups/sortedCount+1, computed in long to avoid overflow.
                        // Example with 10 rows and 4 groups: i=3 gives 12/10+1=2 and i=9 gives
                        // 36/10+1=4. With groups equal to the row count, rank is position plus
                        // one.
                        if(sortedCount==0){return null;}else if(sortedCount!=textValues.Length){return raldaDex.g[774];}double?[] ranks=new double?[textValues.Length];ranks[order[0]]=1;string previous=textValues[0];for(int i=1;i<ranks.Length;i++){string current=textValues[i];if((previous== null && current== null) ||(previous != null && current != null &&  previous == current)){ranks[order[i]]=ranks[order[i-1]];}else{int rank=(int)((long)i * groups / sortedCount + 1);ranks[order[i]]=Convert.ToDouble(rank);}previous= current;}table.AeX5xk8y(column,ranks);}else if(columnTypes[column] == 2){double?[] numberValues=(double?[])table.Aejkwj(column).Clone();order=this.Aek1w7zY(ref numberValues,reverseOrder); int sortedCount=order.Count;
                        // Numeric columns use the same banding. Equality needs both values present
                        // and equal, or both null.
                        if(sortedCount==0){return null;}else if(sortedCount!=numberValues.Length){return raldaDex.g[774];}double?[] ranks=new double?[numberValues.Length];ranks[order[0]]=(double)1.0000000;double? previous=numberValues[0];for(int i=1;i<ranks.Length;i++){double? current=numberValues[i];if((previous == null && current == null) ||(previous != null && current != null &&  previous.GetValueOrDefault() == current.GetValueOrDefault() &&  previous.HasValue == current.HasValue)){ranks[order[i]]=ranks[order[i-1]];}else{int rank=(int)((long)i * groups / sortedCount + 1);ranks[order[i]]=Convert.ToDouble(rank);}previous=current;}table.AeX5xk8y(column,ranks);}else if(columnTypes[column] == 3){DateTime?[] dateValues=(DateTime?[])table.AeX2qXg(column).Clone();order=this.Aek1w7zY(ref dateValues,reverseOrder); int sortedCount=order.Count;
                        // Date columns are banded the same way. Cancellation is checked after each
                        // column and returns g[48], so earlier columns keep their new ranks. The
                        // second method fetches JSON for a resource and query, and it needs both
                        // options to be non-empty.
                        if(sortedCount==0){return null;}else if(sortedCount!=dateValues.Length){return raldaDex.g[774];}double?[] ranks=new double?[dateValues.Length];ranks[order[0]]=(double)1.0000000;DateTime? previous=dateValues[0];for(int i=1;i<ranks.Length;i++){DateTime? current=dateValues[i];if((previous == null && current == null) ||(previous != null && current != null &&  previous == current)){ranks[order[i]]=ranks[order[i-1]];}else{int rank=(int)((long)i * groups / sortedCount + 1);ranks[order[i]]=Convert.ToDouble(rank);}previous=current;}table.AeX5xk8y(column,ranks);}if(cts.IsCancellationRequested){await System.Threading.Tasks.Task.Yield(); return raldaDex.g[48];}if(error!=null){break;}}}Ae3kJ6vk["ᴁ Current Table"]=table;return error;}async System.Threading.Tasks.Task<string> AeQX6gB(string step,System.Threading.CancellationTokenSource cts){if(!Ae3kJ6vk.ContainsKey("ᴁ Current Table")){Ae3kJ6vk.Add("ᴁ Current Table",new aeTable(this));}aeTable currentTable=Ae3kJ6vk["ᴁ Current Table"];string resource=Aex0yKK(raldaDex.g[775]);bool resourceOption=false;string query=Aex0yKK(raldaDex.g[776]);bool queryOption=false;
            // On cancellation the fetched text is replaced by g[48]. Any text starting with '!' is
            // returned as the step's error before decoding.
            if(string.IsNullOrEmpty(resource) || string.IsNullOrEmpty(query)){return raldaDex.g[777];}string json= await raldaDex.Ae3wbQ(this,resource,resourceOption,query,queryOption,cts);if(cts.IsCancellationRequested){json=raldaDex.g[48];}if(!string.IsNullOrEmpty(json)){if(json.StartsWith(char.ToString('!'))){return json;}}AeVXGk decoder=new AeVXGk();
            // The current table is always replaced, and it is left empty when decoding yields no
            // rows.
            object[,] rows= decoder.JsonDecode(json, raldaDex.g[746]);PririTia.aeTable result=new aeTable(this);if(rows!=null && rows.GetLength(0) > 0){result.Aeq0xY(rows, true);}Ae3kJ6vk["ᴁ Current Table"]=result;
            // Loads a new table from a source. The kind and mode options choose the loader below,
            // and the other options are passed to it.
            return null;}async System.Threading.Tasks.Task<string> AeqGqw(string step,System.Threading.CancellationTokenSource cts){string error=null;Dictionary<int,string> columnFormats=new Dictionary<int,string>(); string source= Aex0yKK(raldaDex.g[778]); string option= Aex0yKK(raldaDex.g[779]);bool flag1=AeQ4qq3x(raldaDex.g[780]);bool flag2=AeQ4qq3x(raldaDex.g[781]);bool flag3=AeQ4qq3x(raldaDex.g[782]);
            string kind= Aex0yKK(raldaDex.g[783]); string mode= Aex0yKK(raldaDex.g[784]); string modeArgument= Aex0yKK(raldaDex.g[785]); string indexList=AeQybZ(raldaDex.g[786]);
            // When the delimiter option equals g[718], the real delimiter comes from g[787]. Named
            // choices then map to space, comma, tab, g[725] or the platform newline, and any other
            // text is used as given.
            string delimiter= Aex0yKK(raldaDex.g[717]);if(delimiter.Equals(raldaDex.g[718],StringComparison.OrdinalIgnoreCase)){delimiter= Aex0yKK(raldaDex.g[787]);}if(delimiter.Equals(raldaDex.g[721],StringComparison.OrdinalIgnoreCase)){delimiter=char.ToString(' ');}else if(delimiter.Equals(raldaDex.g[722],StringComparison.OrdinalIgnoreCase)){delimiter=char.ToString(',');}else if(delimiter.Equals(raldaDex.g[723],StringComparison.OrdinalIgnoreCase)){delimiter='\t'+string.Empty;}else if(delimiter.Equals(raldaDex.g[724],StringComparison.OrdinalIgnoreCase)){delimiter=raldaDex.g[725];}else if(delimiter.Equals(raldaDex.g[726],StringComparison.OrdinalIgnoreCase)){delimiter=Environment.NewLine;}
// Format entries take the form key♦value, split at the first ♦. An entry whose key is not an
// integer is skipped, and for a repeated key the first value wins.
foreach(string entry in Aeqv5vY( raldaDex.g[788])){if(entry.Contains('♦')){int key;bool parsed=int.TryParse((entry.AsSpan(0,entry.IndexOf('♦'))),out key);string value=entry.Substring(entry.IndexOf('♦') + 1);if(parsed && !columnFormats.ContainsKey(key)){columnFormats.Add(key,value);}}}
            // The optional delay throttles loads across steps. The last load time is kept in
            // Ae9jW4qV, and if fewer milliseconds than the delay have passed, the thread sleeps
            // for the rest. Example: a delay of 500 with 200 elapsed sleeps 300. The time is then
            // reset to now. Index-list entries that are not integers are dropped.
            string argument1=Aex0yKK(raldaDex.g[789]); string argument2= Aex0yKK(raldaDex.g[790]); string delayText=Aex0yKK(raldaDex.g[791]); if(!string.IsNullOrEmpty(delayText)){int delayMs;if(int.TryParse(delayText,out delayMs)){string lastTimeKey="ᴁ"+raldaDex.g[792];if(Ae9jW4qV.ContainsKey(lastTimeKey)){Ae1j5jz8b=((DateTime)Ae9jW4qV[lastTimeKey]);}System.TimeSpan elapsed=DateTime.Now-Ae1j5jz8b;int elapsedMs=(int)elapsed.TotalMilliseconds;if(elapsedMs > 0 && elapsedMs  <  delayMs){delayMs-=elapsedMs;if(delayMs>0){System.Threading.Thread.Sleep(delayMs);}}Ae1j5jz8b=DateTime.Now;if(Ae9jW4qV.ContainsKey(lastTimeKey)){Ae9jW4qV[lastTimeKey]=Ae1j5jz8b;            }else{Ae9jW4qV.Add(lastTimeKey,Ae1j5jz8b);}}}System.Collections.Generic.List<int> indexes=new System.Collections.Generic.List<int>();if(!string.IsNullOrEmpty(indexList)){foreach(string part in indexList.Split(',')){int parsedIndex=0;if(int.TryParse(part,out parsedIndex)){indexes.Add(parsedIndex);}}}
            // The first matching branch wins, and when no branch matches the current table is kept
            // with no error. Only the g[793] loader checks cancellation: if cancelled without an
            // error it reports g[48] and keeps the old table. The other branches install the new
            // table even when it returns an error.
            if(kind.Equals(raldaDex.g[717],StringComparison.Ordinal)){PririTia.aeTable loaded=new PririTia.aeTable(this);error= await loaded.AeQKK2x(source,delimiter,option,flag1,flag2,flag3,columnFormats,argument1,argument2,cts);Ae3kJ6vk["ᴁ Current Table"]=loaded;
            }else if(mode.Equals(raldaDex.g[793],StringComparison.OrdinalIgnoreCase)){PririTia.aeTable loaded=new aeTable();error= await loaded.AeJ0x3k3b(source,modeArgument,cts);if(cts.IsCancellationRequested && string.IsNullOrEmpty(error)){error=raldaDex.g[48];}else{Ae3kJ6vk["ᴁ Current Table"]=loaded;}
            }else if(mode.Equals(raldaDex.g[794],StringComparison.Ordinal)){PririTia.aeTable loaded=new PririTia.aeTable(this);error= await loaded.AeQ4yWb(source,option, cts);Ae3kJ6vk["ᴁ Current Table"]=loaded;
            }else if(kind.Equals(raldaDex.g[795],StringComparison.Ordinal)){PririTia.aeTable loaded=new aeTable();error= await loaded.Ae2jQKB(source,indexes,option,flag1,flag2,flag3,columnFormats,argument1,argument2,cts);Ae3kJ6vk["ᴁ Current Table"]=loaded;}
            // Runs a query and makes its result the current table. It can also copy that table
            // under a name and store each column as a list.
            return error;}async System.Threading.Tasks.Task<string> AeQYjG(string step,System.Threading.CancellationTokenSource cts){
            // The query text is first passed through Ae8vV6k, and an empty result returns g[796].
            string query=Aex0yKK(raldaDex.g[612]);query= await Ae8vV6k(query,cts);if(string.IsNullOrEmpty(query)){return raldaDex.g[796];}
            string argument1=Aex0yKK(raldaDex.g[337]); string argument2=Aex0yKK(raldaDex.g[797]); bool flag1=AeQ4qq3x(raldaDex.g[780]); bool flag2=AeQ4qq3x(raldaDex.g[781]); string copyName=Aex0yKK(raldaDex.g[571]);
            bool storeColumns=AeQ4qq3x(raldaDex.g[798]);
            // With no other path, or one equal to AejJzX, the query runs on AejV9w9q. Otherwise a
            // connection to that path is tried first. If it fails, a file with the same name in
            // AejJzX's folder is tried, and only a second failure is returned.
            string error=null; string otherPath=Aex0yKK(raldaDex.g[799]);if(string.IsNullOrEmpty(otherPath) || otherPath==AejJzX){var result=await AejV9w9q.Aeqjyw(query,argument1,argument2,flag1,flag2,cts);Ae3kJ6vk["ᴁ Current Table"]=result;}
            else{AeXGb0w connection=new AeXGb0w(this,AejV9w9q.AeV4z2xJ,AejV9w9q.Ae8xGk3j,otherPath);raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[98]);error=await connection.Ae1kkXB(false,cts);if(error!=null){string fileName=raldaDex.AeQG5j8w(otherPath);string localPath=raldaDex.AeJ2by7x(System.IO.Path.GetDirectoryName(AejJzX),fileName);connection=new AeXGb0w(this,AejV9w9q.AeV4z2xJ,AejV9w9q.Ae8xGk3j,localPath);raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[800]);error=await connection.Ae1kkXB(false,cts);if(error!=null){return error;}
                }error=await connection.AeQGVy(cts);if(error!=null){return error;}
                // The connection is closed only when AeqWvY reports it open. In the copy below,
                // each typed column's array is cloned so the copy shares no arrays with the
                // current table, and a column of any other type is added by name only.
                PririTia.aeTable result=await connection.Aeqjyw(query,argument1,argument2,flag1,flag2,cts);Ae3kJ6vk["ᴁ Current Table"]=result;if(connection.AeqWvY){await connection.AeXGz(cts);connection=null;}
            }if(!string.IsNullOrEmpty(copyName)){Ae3kJ6vk.Remove(copyName);PririTia.aeTable current=Ae3kJ6vk["ᴁ Current Table"];PririTia.aeTable copy=new aeTable(this);for(int count=current.AeJVy7y.Count,i=0;i < count;i++){if(current.AeX9qxY(i)==1){string[] values=(string[])current.Aexqkk(i).Clone();copy.addColumn(values, current.AeKz7w7y(i));
                }else if(current.AeX9qxY(i)==2){double?[] values=(double?[])current.Aejkwj(i).Clone();copy.addColumn(values, current.AeKz7w7y(i));
                }else if(current.AeX9qxY(i)==3){DateTime?[] values=(DateTime?[])current.AeX2qXg(i).Clone();copy.addColumn(values, current.AeKz7w7y(i));
                }else{copy.AeXZ3k0q(current.AeKz7w7y(i));}}Ae3kJ6vk.Add(copyName,copy);}
            // Each column's values, read as text by Ae1j6bwb, are stored in Ae9jW4qV as a list
            // keyed "ᴁ" plus the column name.
            if(storeColumns){PririTia.aeTable current=Ae3kJ6vk["ᴁ Current Table"];for(int count=current.AeJVy7y.Count,i=0;i < count;i++){
                    string[] values=current.Ae1j6bwb(i);
                    string key="ᴁ" + current.AeKz7w7y(i);
                    System.Collections.Generic.List<string> list=System.Linq.Enumerable.ToList(values);
                    // Removing before adding makes a rerun replace the stored list instead of
                    // failing on a duplicate key.
                    Ae9jW4qV.Remove(key);
                    Ae9jW4qV.Add(key,list);}}
            // Passes selected text columns and options to the table's Ae8qV2k4g. A table with no
            // rows ends the step quietly.
            return null;}async System.Threading.Tasks.Task<string> AeJ8w2yx(string step, System.Threading.CancellationTokenSource cts){if(!Ae3kJ6vk.ContainsKey("ᴁ Current Table")){Ae3kJ6vk.Add("ᴁ Current Table",new aeTable(this));}aeTable table=Ae3kJ6vk["ᴁ Current Table"];if(table.AekJbq==0){return null;}
            // When useOverrides is set, each of the two values is replaced only if its override
            // option is present according to AeJj6g3v.
            string error=null; Dictionary<int,string> columnNames=table.AeJVy7y;Dictionary<int,int> columnTypes=table.AexJGg;bool byIndex=AeQ4qq3x(raldaDex.g[619]);bool ignoreCase=AeQ4qq3x("ignorecase");bool option1=AeQ4qq3x(raldaDex.g[801]); bool option2=AeQ4qq3x(raldaDex.g[802]);bool useOverrides=AeQ4qq3x(raldaDex.g[803]);string firstValue=Aex0yKK(raldaDex.g[804]); string secondValue=Aex0yKK(raldaDex.g[805]);if(useOverrides){if(AeJj6g3v(raldaDex.g[806])){firstValue=Aex0yKK(raldaDex.g[806]);}if(AeJj6g3v(raldaDex.g[807])){secondValue=Aex0yKK(raldaDex.g[807]);}}System.Collections.Generic.List<int> columns=new System.Collections.Generic.List<int>(); int columnCount=table.AeJVy7y.Count;
            // A column of type 0 is first given an array of empty entries, one per row, and its
            // type is then read again. Only columns of type 1 are kept. Names match exactly, with
            // case counting. Unknown names and out-of-range indexes are skipped without an error,
            // which differs from the ranking step.
            if(byIndex){foreach(string indexText in Aeqv5vY(raldaDex.g[574])){int index=raldaDex.AeJgjW(indexText);if(index >= 0 && index < columnCount){if(columnTypes[index]==0){table.AeX5xk8y(index, new string[table.AekJbq]);}if(columnTypes[index]==1){columns.Add(index);}}}}else{foreach(string columnName in Aeqv5vY(raldaDex.g[573])){for(int count=columnNames.Count,i=0;i<count;i++){if(columnName==columnNames[i]){if(columnTypes[i]==0){table.AeX5xk8y(i, new string[table.AekJbq]);}if(columnTypes[i] != 1){break;}else{columns.Add(i);break;}}}}}if(columns.Count==0){return null;}
            
            // The table is replaced only when the result's AeVyvb is empty. Otherwise that text is
            // returned and the old table stays.
            aeTable result= await table.Ae8qV2k4g(columns,ignoreCase,option1,option2,useOverrides,firstValue,secondValue,cts);if(string.IsNullOrEmpty(result.AeVyvb)){Ae3kJ6vk["ᴁ Current Table"]=result;}
            else{return result.AeVyvb;}return error;}
            /// <summary>
            /// Runs, in order of priority, a nested script, an alternative through AeJvxv, or an
            /// external program. The program and argument options each fall back to a second option
            /// name when empty.
            /// </summary>
            async System.Threading.Tasks.Task<string> AeQJx9q(string step, System.Threading.CancellationTokenSource cts){string error=null;string script=Aex0yKK(raldaDex.g[808]);string alternative=Aex0yKK(raldaDex.g[809]);string program=Aex0yKK(raldaDex.g[810]);if(string.IsNullOrEmpty(program)){program=Aex0yKK(raldaDex.g[811]);}string arguments=Aex0yKK(raldaDex.g[812]);if(string.IsNullOrEmpty((arguments))){arguments=Aex0yKK(raldaDex.g[813]);}
            // When conditions are given, the step is skipped with no error unless the current
            // table has rows and AeX3v0wk accepts them.
            System.Collections.Generic.List<string> conditions=Aeqv5vY(raldaDex.g[705]);if(conditions.Count>0){aeTable table=Ae3kJ6vk["ᴁ Current Table"];if(table.AekJbq==0){return null;}if(!table.AeX3v0wk(conditions)){return null;}}
            // The nested runner shares Ae3v9zjZ and AejV9w9q with this instance but has its own
            // tables.
            if(!string.IsNullOrEmpty(script)){try{AekBvg runner=new AekBvg(Ae3v9zjZ,AejV9w9q);
                error= await runner.AeQgVg(script,cts);
                // The runner's messages, including any error, are handed to Ae5qYyg, and any
                // failure there is ignored.
                try{if(!string.IsNullOrEmpty(error)){runner.AejzjY.Add(error);}
                raldaDex.Ae5qYyg(raldaDex.g[814],runner?.AejzjY?.ToArray());}
                catch{}
                // An error starting with g[104] is cleared. The current table is then rebuilt from
                // the error text through AeJ0bWG, whether or not that text is null.
                if(!string.IsNullOrEmpty(error) && error.StartsWith(raldaDex.g[104])){error=null;}if(cts.IsCancellationRequested && string.IsNullOrEmpty(error)){error=raldaDex.g[48];}Ae3kJ6vk["ᴁ Current Table"]=raldaDex.AeJ0bWG(error);
            }catch(Exception ex){raldaDex.Ae5q8v2yx(raldaDex.g[545],ex);error="!Exception "+raldaDex.g[545]+raldaDex.AekvV7k+ex?.Message;}if(error!=null && error.StartsWith(raldaDex.g[104])){error=null;}
            }else if(!string.IsNullOrEmpty(alternative)){error = await AeJvxv(alternative);}
            else if(!string.IsNullOrEmpty(program)){try{await System.Threading.Tasks.Task.Delay(50);
                // The program runs without the shell and with standard output redirected. All of
                // its output is read synchronously and turned into the current table. Any
                // exception is logged and returned as "!Exception" text.
                System.Diagnostics.ProcessStartInfo startInfo=new System.Diagnostics.ProcessStartInfo(program,arguments);startInfo.RedirectStandardOutput=true;startInfo.UseShellExecute=false;System.Diagnostics.Process process=new System.Diagnostics.Process{StartInfo=startInfo};process.Start();Ae3kJ6vk["ᴁ Current Table"]=raldaDex.AeJ0bWG(process.StandardOutput.ReadToEnd());
                await System.Threading.Tasks.Task.Delay(50);
            }catch(Exception ex){raldaDex.Ae5q8v2yx( raldaDex.g[815],ex);error="!Exception "+raldaDex.g[815]+raldaDex.AekvV7k+ex?.Message;}}
            // Only the script and program branches can set this error. When nothing to run is
            // given, the step returns null.
            return error;}
    }
}
