/*
 * Implements several pipeline steps of AeKyQV as async methods. Each reads its options through
 * Ae7xY5gk, AeQ8q1jB and AeQV8wv. Each returns null on success or a message string, and a message
 * starting with '!' is treated as an error. The steps share the table dictionary Aekxz5w and read
 * or replace the entry under the key "ᴁ Current Table", so each step works on the table the
 * previous step left there. Ae4xy2bQ ranks chosen columns in place. AeqkQW and AeQYVg load a new
 * table from a server query or another engine. Aeq0g2kw builds a joined table. AejgJZ reparses
 * string columns. AeQjKB turns the output of a sub-engine, a script or an external program into
 * the table.
 */
namespace PririTia
{
  public partial class AeKyQV : System.ComponentModel.INotifyPropertyChanged
  {
      
    #region ______Private Methods______
            
    /// <summary>
    /// Replaces each selected column of the current table with a rank. Each value gets a rank from
    /// 1 up to the scale chosen by the method option, and equal neighbours after sorting share a
    /// rank. Returns null when done, when the table has no rows or when a column is empty;
    /// otherwise it returns an error or cancellation message.
    /// </summary>
    private async System.Threading.Tasks.Task<string> Ae4xy2bQ(
      string AeV5yzb,
      System.Threading.CancellationTokenSource cts
    )
    {
      // Makes sure a current table exists, so the lookup below cannot throw on a missing key.
      if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
      { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }

      aeTable AesbWJw0 = Aekxz5w["ᴁ Current Table"];
      // With zero rows there is nothing to rank, and returning null counts as success.
      if (AesbWJw0.Aek3xqV == 0) return null;

      System.Collections.Generic.SortedDictionary<int, string> BSTableNames = AesbWJw0.AeJBQ6w;
      System.Collections.Generic.SortedDictionary<int, int> Aes2Sv5Qgt = AesbWJw0.Ae7x4xK0v;

      // The flag chooses whether the column list holds column numbers or column names.
      bool Aex9f6boa4wZJj8 = AeQ8q1jB(/*columnnumbers*/aeCore.g[622]);

      System.Collections.Generic.List<int> Aer5s9z3zMwXbX0 = new System.Collections.Generic.List<int>();
      int Aeto1bwerq8TiF = AesbWJw0.AeJBQ6w.Count;
      if(Aex9f6boa4wZJj8)
      { // comparison by column number
        foreach(string SwNI9v in AeQV8wv(/*,columnlist*/aeCore.g[577]))
        {
          // A negative number passes this test and is added here, but it is dropped later by the
          // range check in the ranking loop.
          int SCno = aeCore.AejgYV(SwNI9v);
          if(SCno < Aeto1bwerq8TiF) Aer5s9z3zMwXbX0.Add(SCno);
          else return /*!Column not found:*/aeCore.g[774] + aeCore.AeKb0q6z + SwNI9v;
        }
      }
      else
      { // comparison by column name
        foreach (string SwNI9v in AeQV8wv(/*,columnnames*/aeCore.g[576]))
        {
          bool E8Dt6p4x04 = false;
          // Names match ignoring case through ToLower. Only the first column with that name is
          // taken, and one unknown name aborts the whole step with an error.
          for (int Hr2cHLT = BSTableNames.Count, TboD158kH6lF0s9k7TL = 0; TboD158kH6lF0s9k7TL < Hr2cHLT; TboD158kH6lF0s9k7TL++)
          {
            if (SwNI9v.ToLower() == BSTableNames[TboD158kH6lF0s9k7TL].ToLower())
            {
              E8Dt6p4x04 = true;
              Aer5s9z3zMwXbX0.Add(TboD158kH6lF0s9k7TL);
              break;
            }
          }

          if (!E8Dt6p4x04) return /*!Column not found:*/aeCore.g[774] + aeCore.AeKb0q6z + SwNI9v;
        }
      }

      string Aeqp4wBj = Ae7xY5gk(/*,method*/aeCore.g[775]) ?? string.Empty;
      string Aex6f3bc4WIB0wXTzAB7 = Ae7xY5gk(/*,parameter*/aeCore.g[623]) ?? string.Empty;

      // Any parameter that begins with the descending keyword reverses the sort order passed to
      // AekW0bk.
      bool desc = false;
      if (Aex6f3bc4WIB0wXTzAB7.StartsWith(/*desc*/aeCore.g[776],
        System.StringComparison.OrdinalIgnoreCase)) desc = true;

      // The scale defaults to 100. The count method uses the row count, so ranks become positions.
      // The two branches below use 4 and 10. An unknown method keeps 100.
      int Aey4sBT = 100;//percentrank
      if (Aeqp4wBj.Equals(/*count*/aeCore.g[777], System.StringComparison.OrdinalIgnoreCase))
      {
        Aey4sBT = AesbWJw0.Aek3xqV;
      }
      else if(Aeqp4wBj.Equals(/*percentile*/aeCore.g[778], System.StringComparison.OrdinalIgnoreCase))
      {
        Aey4sBT = 4;
      }
      else if(Aeqp4wBj.Equals(/*decile*/aeCore.g[779], System.StringComparison.OrdinalIgnoreCase))
      {
        Aey4sBT = 10;
      }
      else if(Aeqp4wBj.Equals(/*percentrank*/aeCore.g[780], System.StringComparison.OrdinalIgnoreCase))
      {
        Aey4sBT= 100;
      }

      string Aey3y2746t8mihVut4YrR = null;
      System.Collections.Generic.List<int> Aeqz5A54 = new System.Collections.Generic.List<int>();
      foreach (int By3KIHxN in Aer5s9z3zMwXbX0)
      {
        // The column type code decides which typed array is read: 1 is string, 2 is numeric, 3 is
        // date. A column of any other type is left unchanged.
        if (By3KIHxN >= 0 && By3KIHxN < Aes2Sv5Qgt.Count)
        { 
          if(Aes2Sv5Qgt[By3KIHxN] == 1)
          { // method percentile for string columns
            // Cloning keeps the table's own array from being reordered by AekW0bk, which takes it
            // by ref.
            string[] AeKKqHzt = (string[])AesbWJw0.Ae5xQ2g9q(By3KIHxN).Clone();
            // After this call the code reads the array as sorted, and entry i of the returned list
            // as the row that sorted value i came from, so ranks are written back in row order.
            Aeqz5A54 = AekW0bk(ref AeKKqHzt, desc);
            int AeKp3Hr0 = Aeqz5A54.Count;
            // An empty column ends the whole step as success, and any later columns are not
            // ranked.
            if (AeKp3Hr0 == 0) return null;//empty column
            if (AeKp3Hr0 != AeKKqHzt.Length) return /*Number of values don't match in different columns*/aeCore.g[781];
            double?[] Aeg1KKpT = new double?[AeKKqHzt.Length];
            // The smallest (or, when descending, the largest) value always gets rank 1.
            Aeg1KKpT[Aeqz5A54[0]] = 1.0;
            string AeMUIChQkf5 = AeKKqHzt[0];
            for (int TboD158kH6lF0s9k7TL = 1, Hr2cHLT = Aeg1KKpT.Length;
              TboD158kH6lF0s9k7TL < Hr2cHLT; TboD158kH6lF0s9k7TL++)
            {
              string Alvs71 = AeKKqHzt[TboD158kH6lF0s9k7TL];

              // Two nulls count as equal, so runs of nulls share one rank the same way runs of
              // equal values do.
              if ((AeMUIChQkf5 == null && Alvs71 == null) ||
                (AeMUIChQkf5 != null && Alvs71 != null && AeMUIChQkf5 == Alvs71))
              {
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL - 1]];
              }
              else
              {
                // The rank is floor(i*scale/n)+1, computed in long so i*scale cannot overflow when
                // the scale is the row count. Example: sorted a,b,b,c with scale 100 and n=4 gives
                // 1, then 1*100/4+1=26, then 26 copied for the equal b, then 3*100/4+1=76.
                int Alaa1A3 = (int)(((long)TboD158kH6lF0s9k7TL * Aey4sBT) / AeKp3Hr0) + 1;
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = System.Convert.ToDouble(Alaa1A3);
              }
              AeMUIChQkf5 = Alvs71;
            }
            // The ranks replace the column in place, which also changes the column to a numeric
            // one.
            AesbWJw0.Ae7x7xGx(By3KIHxN, Aeg1KKpT);
          }
          else if (Aes2Sv5Qgt[By3KIHxN] == 2)
          { // method percentile for numeric columns
            // Same ranking as the string branch, applied to the nullable double values.
            double?[] Aevn1wx = (double?[])AesbWJw0.AeJ0v8jQ(By3KIHxN).Clone();
            Aeqz5A54 = AekW0bk(ref Aevn1wx, desc);
            int AevZ9y3agRZ = Aeqz5A54.Count;
            if (AevZ9y3agRZ == 0) return null;//empty column
            if (AevZ9y3agRZ != Aevn1wx.Length) return /*Number of values don't match in different columns*/aeCore.g[781];
            double?[] Aeg1KKpT = new double?[Aevn1wx.Length];
            Aeg1KKpT[Aeqz5A54[0]] = 1.0;
            double? AeMUIChQkf5 = Aevn1wx[0];
            for (int TboD158kH6lF0s9k7TL = 1, Hr2cHLT = Aeg1KKpT.Length;
              TboD158kH6lF0s9k7TL < Hr2cHLT; TboD158kH6lF0s9k7TL++)
            {
              double? Alvs71 = Aevn1wx[TboD158kH6lF0s9k7TL];
              if ((AeMUIChQkf5 == null && Alvs71 == null) ||
                (AeMUIChQkf5 != null && Alvs71 != null && AeMUIChQkf5 == Alvs71))
              {
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL - 1]];
              }
              else
              {
                int Alaa1A3 = (int)(((long)TboD158kH6lF0s9k7TL * Aey4sBT) / AevZ9y3agRZ) + 1;
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = System.Convert.ToDouble(Alaa1A3);
              }
              AeMUIChQkf5 = Alvs71;
            }
            AesbWJw0.Ae7x7xGx(By3KIHxN, Aeg1KKpT);
          }
          else if (Aes2Sv5Qgt[By3KIHxN] == 3)
          { // method percentile for datetime column
            // Same ranking again, applied to nullable DateTime values, which are compared with ==.
            System.DateTime?[] Aevn1wx = (System.DateTime?[])AesbWJw0.AexQw1b(By3KIHxN).Clone();
            Aeqz5A54 = AekW0bk(ref Aevn1wx, desc);
            int AevZ9y3agRZ = Aeqz5A54.Count;
            if (AevZ9y3agRZ == 0) return null;//empty column
            if (AevZ9y3agRZ != Aevn1wx.Length) return /*Number of values don't match in different columns*/aeCore.g[781];
            double?[] Aeg1KKpT = new double?[Aevn1wx.Length];
            Aeg1KKpT[Aeqz5A54[0]] = 1.0;
            System.DateTime? AeMUIChQkf5 = Aevn1wx[0];
            for (int TboD158kH6lF0s9k7TL = 1, Hr2cHLT = Aeg1KKpT.Length;
              TboD158kH6lF0s9k7TL < Hr2cHLT; TboD158kH6lF0s9k7TL++)
            {
              System.DateTime? Alvs71 = Aevn1wx[TboD158kH6lF0s9k7TL];
              if ((AeMUIChQkf5 == null && Alvs71 == null) ||
                (AeMUIChQkf5 != null && Alvs71 != null && AeMUIChQkf5 == Alvs71))
              {
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL - 1]];
              }
              else
              {
                int Alaa1A3 = (int)(((long)TboD158kH6lF0s9k7TL * Aey4sBT) / AevZ9y3agRZ) + 1;
                Aeg1KKpT[Aeqz5A54[TboD158kH6lF0s9k7TL]] = System.Convert.ToDouble(Alaa1A3);
              }
              AeMUIChQkf5 = Alvs71;
            }
            AesbWJw0.Ae7x7xGx(By3KIHxN, Aeg1KKpT);
          }

          // Cancellation is checked only after a whole column has been written, so columns ranked
          // before it keep their new values.
          if (cts.IsCancellationRequested)
          {
            await System.Threading.Tasks.Task.Yield();

            return /*Canceled by user*/aeCore.g[48];
          }

          if (Aey3y2746t8mihVut4YrR != null)
            break;
        }
      }

      // Stores the table fetched at the start back under the current key.
      Aekxz5w["ᴁ Current Table"] = AesbWJw0;
      return Aey3y2746t8mihVut4YrR;
    }

    /// <summary>
    /// Runs the configured query against the configured server and replaces the current table with
    /// the JSON result decoded by Ae4v8kVV.
    /// </summary>
    private async System.Threading.Tasks.Task<string> AeqkQW(
      string p,
      System.Threading.CancellationTokenSource cts)
    {
      if (!Aekxz5w.ContainsKey("ᴁ Current Table"))
      { Aekxz5w.Add("ᴁ Current Table", new aeTable(this)); }
      aeTable Aeko6zzY = Aekxz5w["ᴁ Current Table"];
      string Aerzr50f = Ae7xY5gk(/*ServerUrl*/aeCore.g[782]);
      bool AeKs3I96D4z3vgEaz = false;
      string Aekm2bM = Ae7xY5gk(/*Query*/aeCore.g[783]);
      bool AeKQ2K = false;
      // Both settings are required, and the step refuses to run with either one missing.
      if (string.IsNullOrEmpty(Aerzr50f) || string.IsNullOrEmpty(Aekm2bM))
      {
        return /*!server URL or Query Is empty. Please set both*/aeCore.g[784];
      }
      // The two false flags are passed unchanged to aeCore.Ae7wB3v along with the URL and query.
      string Aevr5zxQ = await aeCore.Ae7wB3v(this, Aerzr50f, AeKs3I96D4z3vgEaz, Aekm2bM, AeKQ2K, cts);
      if (cts.IsCancellationRequested) Aevr5zxQ = /*Canceled by user*/aeCore.g[48];
      // A cancellation overrides whatever the call returned, so the canceled message is returned
      // here whenever it starts with '!'.
      if (!string.IsNullOrEmpty(Aevr5zxQ) && Aevr5zxQ.StartsWith(char.ToString('!'))) return Aevr5zxQ;

      Ae4v8kVV Aey2t0xb = new Ae4v8kVV(); ;
      object[,] Aev1sE = Aey2t0xb.JsonDecode(Aevr5zxQ, aeCore.g[751]);

      aeTable Aexew6 = new aeTable(this);
      // An empty or undecodable result still replaces the current table, but with an empty table.
      if (Aev1sE != null && Aev1sE.GetLength(0) > 0)
      { Aexew6.Ae3qX0g(Aev1sE, true); }

      Aekxz5w["ᴁ Current Table"] = Aexew6;
      return null;
    }

    /// <summary>
    /// Reads the join options, normalises the separator, then hands the work to one aeTable method
    /// chosen by the join settings. The resulting table becomes current, and that method's message
    /// is returned.
    /// </summary>
    private async System.Threading.Tasks.Task<string> Aeq0g2kw(
      string p,
      System.Threading.CancellationTokenSource cts)
    {
      string AekN3BSp = null;

      System.Collections
        .Generic.Dictionary<int, string> AehdMXID = new System.Collections.Generic.Dictionary<int, string>();

      string Aemm5bJp = Ae7xY5gk(/*leftfile*/aeCore.g[785]);
      string Aeui7yvy = Ae7xY5gk(/*rightfile*/aeCore.g[786]);
      bool AehdCcFH = AeQ8q1jB(aeCore.g[787]);
      bool AekXfd08s9V = AeQ8q1jB(aeCore.g[788]);
      bool Ae7x9 = AeQ8q1jB(/*trimspace*/aeCore.g[789]);
      string Aext8wuC = Ae7xY5gk(/*jointype*/aeCore.g[790]);
      string Aew3vbhiGCvmg = Ae7xY5gk(aeCore.g[791]);
      string Aeuu7pjX = Ae7xY5gk(aeCore.g[792]);
      string Aet7f4p = Aeq6y8gz(/*outputcolumns*/aeCore.g[793]);
      string Aetxg3 = Ae7xY5gk(aeCore.g[721]);
      if (Aetxg3.Equals(aeCore.g[722], System.StringComparison.OrdinalIgnoreCase))
        Aetxg3 = Ae7xY5gk(/*separator*/aeCore.g[794]);

      // Separator words are mapped to the characters they name. Any other value is used as the
      // literal separator.
      if (Aetxg3.Equals(/*space*/aeCore.g[725],
          System.StringComparison.OrdinalIgnoreCase)) Aetxg3 = char.ToString(' ');
      else if (Aetxg3.Equals(/*comma*/aeCore.g[726], System.StringComparison.OrdinalIgnoreCase)) Aetxg3 = char.ToString(',');
      else if(Aetxg3.Equals(/*tab*/aeCore.g[727],
          System.StringComparison.OrdinalIgnoreCase)) Aetxg3 = "\t";
      else if(Aetxg3.Equals(/*semicolon*/aeCore.g[728],
          System.StringComparison.OrdinalIgnoreCase)) Aetxg3 = /*;*/aeCore.g[729];
      else if(Aetxg3.Equals(/*newline*/aeCore.g[730],
          System.StringComparison.OrdinalIgnoreCase)) Aetxg3 = System.Environment.NewLine;

      // Entries take the form number♦name. Entries without ♦ or with a non-integer prefix are
      // skipped, and for a repeated number only the first name is kept.
      foreach (string SwNI9v in AeQV8wv(/*replacecolnames*/aeCore.g[795]))
      {
        if (SwNI9v.Contains('♦'))
        {
          bool E8D = int.TryParse(System.MemoryExtensions.AsSpan(SwNI9v, 0, SwNI9v.IndexOf('♦')), out int k);

          string SwNIe5nh = SwNI9v.Substring(SwNI9v.IndexOf('♦') + 1);
          if (E8D && !AehdMXID.ContainsKey(k))
            AehdMXID.Add(k, SwNIe5nh);
        }
      }

      string Aes2Sv5Qgt = Ae7xY5gk(/*stringjoinleft*/aeCore.g[796]);
      string Aed8p7 = Ae7xY5gk(/*stringjointight*/aeCore.g[797]);
      string Aey7 = Ae7xY5gk(/*intervaljoin*/aeCore.g[798]);
      // Throttles repeated runs. The last run time is kept in AeJWBz, so it survives between
      // steps, and the thread sleeps for whatever part of the interval has not yet passed.
      if (!string.IsNullOrEmpty(Aey7) && int.TryParse(Aey7, out int Aez1))
      {
          string Aeb6Q = "ᴁ" + /*""intervaljoin lastonetime*/aeCore.g[799];
          if (AeJWBz.ContainsKey(Aeb6Q))
              Ae5j8j0kQ = (System.DateTime)AeJWBz[Aeb6Q];
          // Example: interval 1000 ms and 300 ms elapsed since the last run gives a sleep of 700
          // ms. When elapsed is 1000 or more, or not positive, there is no sleep at all.
          System.TimeSpan Aeg3 = System.DateTime.Now - Ae5j8j0kQ;
          int Aeh4 = (int)Aeg3.TotalMilliseconds;
          if (Aeh4 > 0 && Aeh4 < Aez1)
          { // remove from multiplier as system took that much time since last query
              Aez1 -= Aeh4;
              if (Aez1 > 0)
                  System.Threading.Thread.Sleep(Aez1);
          }
          // The time is recorded after any sleep, so the next interval is measured from the moment
          // this run starts its work.
          Ae5j8j0kQ = System.DateTime.Now;
          if (AeJWBz.ContainsKey(Aeb6Q))
              AeJWBz[Aeb6Q] = Ae5j8j0kQ;
          else
              AeJWBz.Add(Aeb6Q, Ae5j8j0kQ);
      }

      System.Collections.Generic.List<int> AetwVquO0Usk = new System.Collections.Generic.List<int>(); ;
      // The list is comma separated. Non-integer entries are ignored, and only the interval branch
      // uses this list.
      if(!string.IsNullOrEmpty(Aet7f4p))
      {
        foreach(string SwNI9v in Aet7f4p.Split(','))
        {
          int k=0;
          if(int.TryParse(SwNI9v, out k))
            AetwVquO0Usk.Add(k);
        }
      }

      // Branches are tested in order and only the first match runs. If none matches, the current
      // table is left unchanged and null is returned.
      if(Aext8wuC.Equals(aeCore.g[721], System.StringComparison.Ordinal))
      {
        aeTable Aets0qTOHE = new aeTable(this);
        AekN3BSp = await Aets0qTOHE.Aeq2k5bw(
          Aemm5bJp, Aetxg3, Aeui7yvy, AehdCcFH, AekXfd08s9V,
          Ae7x9, AehdMXID, Aes2Sv5Qgt, Aed8p7, cts);

        Aekxz5w["ᴁ Current Table"] = Aets0qTOHE;
      }
      else if(Aew3vbhiGCvmg.Equals(/*string*/aeCore.g[800],
        System.StringComparison.OrdinalIgnoreCase))
      {
        aeTable Aets0qTOHE = new aeTable();
        AekN3BSp = await Aets0qTOHE.Aej7xw0x(Aemm5bJp, Aeuu7pjX, cts);
        // On cancellation without an error from the join, the step reports cancellation and keeps
        // the previous current table.
        if(cts.IsCancellationRequested && string.IsNullOrEmpty(AekN3BSp))
          AekN3BSp = /*Canceled by user*/aeCore.g[48];
        else
          Aekxz5w["ᴁ Current Table"] = Aets0qTOHE;
      }
      else if(Aew3vbhiGCvmg.Equals(/*query*/aeCore.g[801],
        System.StringComparison.Ordinal))
      {
        aeTable Aets0qTOHE = new aeTable(this);
        AekN3BSp = await Aets0qTOHE.AeQ4w3qb(Aemm5bJp, Aeui7yvy, cts);
        Aekxz5w["ᴁ Current Table"] = Aets0qTOHE;
      }
      else if(Aext8wuC.Equals(/*interval*/aeCore.g[802],
        System.StringComparison.Ordinal))
      {
        aeTable Aets0qTOHE = new aeTable();
        AekN3BSp = await Aets0qTOHE.Ae7jqwq(Aemm5bJp, 
          AetwVquO0Usk, Aeui7yvy, AehdCcFH, AekXfd08s9V,
          Ae7x9, AehdMXID, Aes2Sv5Qgt, Aed8p7, cts);

        Aekxz5w["ᴁ Current Table"] = Aets0qTOHE;
      }
      // Null here means success.
      return AekN3BSp;
    }
        
    /// <summary>
    /// Loads a table for a machine name, key and value from this engine's Ae2jBjj or from another
    /// analytics file. The table can then be copied under another name and its columns exported to
    /// AeJWBz.
    /// </summary>
    private async System.Threading.Tasks.Task<string> AeQYVg(
      string AevQK7k,
      System.Threading.CancellationTokenSource cts)
    {
      string AexxX6w = Ae7xY5gk(/*machinename*/aeCore.g[615]);
      // Ae5vvV resolves the name first, and an empty result stops the step with an error.
      AexxX6w = await Ae5vvV(AexxX6w, cts);
      if(string.IsNullOrEmpty(AexxX6w)) return /*!machine name can't be blank*/aeCore.g[803];

      string Aex5g3bz = Ae7xY5gk(/*key*/aeCore.g[340]);
      string AekKzk = Ae7xY5gk(/*value*/aeCore.g[804]);
      bool AeK1gJg = AeQ8q1jB(aeCore.g[787]);
      bool AekB3bZ = AeQ8q1jB(aeCore.g[788]);
      string AeKbXG = Ae7xY5gk(/*copyto*/aeCore.g[574]);
      bool Aev1bVb = AeQ8q1jB(/*export2global*/aeCore.g[805]);
      string AeU4Q2 = null;

      string Aeu0sZLjo = Ae7xY5gk(/*import2private*/aeCore.g[806]);
      // An empty file name, or one equal to this engine's own file, reuses the loaded Ae2jBjj
      // instead of opening a second one.
      if(string.IsNullOrEmpty(Aeu0sZLjo) || Aeu0sZLjo == this.Ae7jJxw)
      {
        aeTable Aeu5xH9G3tbq1v = await this.Ae2jBjj.Ae9qjG8v(
          AexxX6w, Aex5g3bz, AekKzk, AeK1gJg, AekB3bZ, cts);
        Aekxz5w["ᴁ Current Table"] = Aeu5xH9G3tbq1v;
      }
      else
      {
        Aek1z2qG AeWpnqQ = new Aek1z2qG(
          this, this.Ae2jBjj.AevZGq, this.Ae2jBjj.Ae0xggX, Aeu0sZLjo);
        aeCore.Aevz9y3g./*Analyzing stopachefile*/AeJbV8q(aeCore.g[101]);
        AeU4Q2 = await AeWpnqQ.Aek7k9gQ(false, cts);
        // A non-null result from Aek7k9gQ means the load failed. The step then retries with a path
        // built from the file name and the directory of this engine's own file.
        if (AeU4Q2 != null)
        { // Uh oh try global analytics files
          string Aew8wp =
            aeCore.AeQGv1w(Aeu0sZLjo);
          string AeW9yz = aeCore.Ae3j9yqB(
            System.IO.Path.GetDirectoryName(this.Ae7jJxw), Aew8wp);
          AeWpnqQ = new Aek1z2qG(
            this, this.Ae2jBjj.AevZGq, this.Ae2jBjj.Ae0xggX, AeW9yz);
          aeCore.Aevz9y3g./*Analyzing stopachefile*/AeJbV8q(aeCore.g[807]);
          AeU4Q2 = await AeWpnqQ.Aek7k9gQ(false, cts);

          // When the retry fails too, its message is returned and no table is built.
          if(AeU4Q2 != null) return AeU4Q2;// donot try any input file either
        }
        // The file must pass AeQG8w9g before it is queried. Its error message is returned as is.
        AeU4Q2 = await AeWpnqQ.AeQG8w9g(cts);
        if(AeU4Q2 != null) return AeU4Q2;
        aeTable Aeu5xH9G3tbq1v = await AeWpnqQ.Ae9qjG8v(
          AexxX6w, Aex5g3bz, AekKzk, AeK1gJg, AekB3bZ, cts);
        Aekxz5w["ᴁ Current Table"] = Aeu5xH9G3tbq1v;
        // AexGJ is awaited only when AeQww1y is set, and afterwards the local reference is
        // dropped.
        if(AeWpnqQ.AeQww1y)
        {
          await AeWpnqQ.AexGJ(cts);
          AeWpnqQ = null;
        }

      }

      if(!string.IsNullOrEmpty(AeKbXG))
      {// copy to table using table built by new pipe
        // Removing first lets the Add below succeed when a table with that name already exists.
        Aekxz5w.Remove(AeKbXG);
        aeTable Ae5hH = Aekxz5w["ᴁ Current Table"];
        aeTable A排j2V = new aeTable(this);
        // Column arrays are cloned so the copied table does not share storage with the current
        // table. Columns of an unknown type are added by name only, through Ae2xZ3wW.
        for (int Ae7gdAdb = Ae5hH.AeJBQ6w.Count, Ae6dfmD1f = 0; Ae6dfmD1f < Ae7gdAdb; Ae6dfmD1f++)
        {
          if (Ae5hH.AeXQ1wk(Ae6dfmD1f) == 1)
          {
            string[] Aevdr = (string[])Ae5hH.Ae5xQ2g9q(Ae6dfmD1f).Clone();
            A排j2V.addColumn(Aevdr, Ae5hH.AekqkZ(Ae6dfmD1f));
          }
          else if (Ae5hH.AeXQ1wk(Ae6dfmD1f) == 2)
          {
            double?[] AehKbyD = (double?[])Ae5hH.AeJ0v8jQ(Ae6dfmD1f).Clone();
            A排j2V.addColumn(AehKbyD, Ae5hH.AekqkZ(Ae6dfmD1f));
          }
          else if (Ae5hH.AeXQ1wk(Ae6dfmD1f) == 3)
          {
            System.DateTime?[] Ae1ugIDFn1pqAzlc = (System.DateTime?[])Ae5hH.AexQw1b(
              Ae6dfmD1f).Clone();
            A排j2V.addColumn(Ae1ugIDFn1pqAzlc, Ae5hH.AekqkZ(Ae6dfmD1f));
          }
          else
          {
            A排j2V.Ae2xZ3wW(Ae5hH.AekqkZ(Ae6dfmD1f));
          }
        }
        Aekxz5w.Add(AeKbXG, A排j2V);
      }

      if(Aev1bVb)
      {
        aeTable Aevdaev = Aekxz5w["ᴁ Current Table"];
        for (int Ae7gdAdb = Aevdaev.AeJBQ6w.Count, Ae6dfmD1f = 0; Ae6dfmD1f < Ae7gdAdb; Ae6dfmD1f++)
        {
          // Each column is stored in AeJWBz as a list of strings under its name prefixed with ᴁ,
          // and any earlier entry under that key is replaced.
          string[] AeK3KHqF = Aevdaev.Ae5j2yj8g(Ae6dfmD1f);
          string AeH0L5id = "ᴁ" + Aevdaev.AekqkZ(Ae6dfmD1f);
          System.Collections.Generic.List<string> Ae0xK6QTWjfwg = System.Linq
            .Enumerable.ToList(AeK3KHqF);
          AeJWBz.Remove(AeH0L5id);
          AeJWBz.Add(AeH0L5id, Ae0xK6QTWjfwg);
        }
      }
      return null;
    }

    /// <summary>
    /// Collects the selected columns that hold strings and hands them to aeTable.Aeq9vYY with the
    /// case, trim, from-end and left/right parameter options. The returned table becomes current
    /// unless it reports an error.
    /// </summary>
    private async System.Threading.Tasks.Task<string> AejgJZ(
      string p,
      System.Threading.CancellationTokenSource cts)
    {
      if(!Aekxz5w.ContainsKey("ᴁ Current Table"))
      {Aekxz5w.Add("ᴁ Current Table", new aeTable(this));}

      aeTable Aeu5xH9G3tbq1v = Aekxz5w["ᴁ Current Table"];
      if(Aeu5xH9G3tbq1v.Aek3xqV == 0) return null;
      string Aeuzx62i = null;

      System.Collections.Generic.SortedDictionary<int, string> Aei0g162u4NisPHme = Aeu5xH9G3tbq1v.AeJBQ6w;
      System.Collections.Generic.SortedDictionary<int, int> AehdMXID = Aeu5xH9G3tbq1v.Ae7x4xK0v;

      bool Aex9f6boa4wZJj8 = AeQ8q1jB(/*columnnumbers*/aeCore.g[622]);
      bool Aedr3trh = AeQ8q1jB(/*fromend*/aeCore.g[809]);
      bool Aewmhg32Yw = AeQ8q1jB("ignorecase");
      bool Aewexc0 = AeQ8q1jB(/*trim*/aeCore.g[808]);
      bool Aeqd14 = AeQ8q1jB(/*useParam*/aeCore.g[810]);
      string Aeg5TbUw = Ae7xY5gk(/*leftparam*/aeCore.g[811]);
      string Aewcwl4M = Ae7xY5gk(/*rightparam*/aeCore.g[812]);
      // With useParam set, explicitly given left and right options override the leftparam and
      // rightparam values read above.
      if(Aeqd14)
      {
        if(AeJxXQ(/*left*/aeCore.g[813]))
        {// left parameter was specified
          Aeg5TbUw = Ae7xY5gk(/*left*/aeCore.g[813]);
        }
        if(AeJxXQ(/*right*/aeCore.g[814]))
        {// right parameter was specified
          Aewcwl4M = Ae7xY5gk(/*right*/aeCore.g[814]);
        }
      }
      System.Collections.Generic.List<int> Aegg16Mo = new System.Collections.Generic.List<int>();
      int Aess2vdhw = Aeu5xH9G3tbq1v.AeJBQ6w.Count;
      if(Aex9f6boa4wZJj8)
      { // comparison by column number
        foreach(string SwNI9v in AeQV8wv(/*,columnlist*/aeCore.g[577]))
        {
          int SCno = aeCore.AejgYV(SwNI9v);
          // Out-of-range column numbers are skipped silently here, unlike the ranking step, which
          // returns an error.
          if(SCno >= 0 && SCno < Aess2vdhw)
          {
            // A column of type 0 gets an empty string array of row-count length first. The type
            // check that follows reads the type again, so the column is included only if the type
            // map now reports 1.
            if(AehdMXID[SCno] == 0)
            {
              Aeu5xH9G3tbq1v.Ae7x7xGx(SCno, new string[Aeu5xH9G3tbq1v.Aek3xqV]);
            }
            if(AehdMXID[SCno] == 1)
            {
              Aegg16Mo.Add(SCno);
            }
          }
        }
      }
      else
      { // comparison by column name
        foreach (string SwNI9v in AeQV8wv(/*,columnnames*/aeCore.g[576]))
        {
          for (int Hr2cHLT = Aei0g162u4NisPHme.Count, TboD158kH6lF0s9k7TL = 0; TboD158kH6lF0s9k7TL < Hr2cHLT; TboD158kH6lF0s9k7TL++)
          {
            // Unlike the ranking step, names are matched here with case.
            if (SwNI9v == Aei0g162u4NisPHme[TboD158kH6lF0s9k7TL])
            {
              if(AehdMXID[TboD158kH6lF0s9k7TL] == 0)
                Aeu5xH9G3tbq1v.Ae7x7xGx(TboD158kH6lF0s9k7TL, 
                  new string[Aeu5xH9G3tbq1v.Aek3xqV]);
              // A matching column that is not of string type is skipped without an error.
              if(AehdMXID[TboD158kH6lF0s9k7TL] != 1) break;//only string type

              Aegg16Mo.Add(TboD158kH6lF0s9k7TL);
              break;
            }
          }
        }
      }
      // With no string columns there is nothing to convert, and the step succeeds without changing
      // the table.
      if(Aegg16Mo.Count == 0) return null; // no string type columns were found

      // Found some string type columns now parse each value to see 
      // whether or not it can be converted to dates
      aeTable Aektz4C0FA= await Aeu5xH9G3tbq1v.Aeq9vYY( Aegg16Mo,
        Aewmhg32Yw, Aewexc0, Aedr3trh, Aeqd14, Aeg5TbUw, Aewcwl4M,cts);

      // An empty Aevw5qy on the returned table means success. Otherwise that text is returned and
      // the old table stays current.
      if(string.IsNullOrEmpty(Aektz4C0FA.Aevw5qy))
        Aekxz5w["ᴁ Current Table"] = Aektz4C0FA;
      else
        return Aektz4C0FA.Aevw5qy;
      return Aeuzx62i;
    }

    /// <summary>
    /// Runs one of three external sources, checked in order: an analytics file run by a child
    /// AeKyQV, a script run through AeJ6v0y5b, or a command-line program whose standard output is
    /// parsed. The first two sources replace the current table with a table built by aeCore.AeJYxJ.
    /// </summary>
    private async System.Threading.Tasks.Task<string> AeQjKB(
      string AeV5yzb,
      System.Threading.CancellationTokenSource cts
    )
    {
      string err = null;
      string Aemm5bJp6w = Ae7xY5gk(/*stopachefile*/aeCore.g[815]);
      string Aeui7yvyNhXW0Bx5t = Ae7xY5gk(/*stopache*/aeCore.g[816]);
      string Aemm5bJ = Ae7xY5gk(/*program*/aeCore.g[817]);
      if (string.IsNullOrEmpty(Aemm5bJ))
        Aemm5bJ = Ae7xY5gk(/*cmd*/aeCore.g[818]);

      string AeS7N1Ns = Ae7xY5gk(/*arguments*/aeCore.g[819]);
      if (string.IsNullOrEmpty(AeS7N1Ns))
        AeS7N1Ns = Ae7xY5gk(/*args*/aeCore.g[820]);

      System.Collections.Generic.List<string> Aest4zNlaY = AeQV8wv(aeCore.g[709]);
      // When columns are listed, the step quietly does nothing unless a current table with rows
      // contains at least one of them.
      if (Aest4zNlaY.Count > 0)
      {// columns were specified. That means previous table must have been built. But if not return with no error
        if (!Aekxz5w.ContainsKey("ᴁ Current Table")) return null;
        aeTable AexGQq = Aekxz5w["ᴁ Current Table"];
        if (AexGQq.Aek3xqV == 0) return null;// no rows in the table

        if (!AexGQq.Aex4bX3z(Aest4zNlaY)) return null;// None of the columns found in the table
      }
      
      if (!string.IsNullOrEmpty(Aemm5bJp6w))
      {
        try
        {
          // The child engine shares this engine's Aevz9y3g and Ae2jBjj. Its messages, with any
          // error appended, are published through AeQWZG. Errors raised while publishing are
          // ignored.
          AeKyQV Aed4tw5W = new AeKyQV(Aevz9y3g, this.Ae2jBjj);
          err = await Aed4tw5W.Aeqg8gQ(Aemm5bJp6w, cts);
          try
          {
            if (!string.IsNullOrEmpty(err))
              Aed4tw5W.Aejzb6z.Add(err);
            aeCore./*anal_engine_sub_output*/AeQWZG(aeCore.g[821],
              Aed4tw5W?.Aejzb6z == null ? null : System.Linq.Enumerable.ToArray(Aed4tw5W.Aejzb6z));
          }
          catch { }

          // Messages with this prefix are not treated as errors, both here and after the catch
          // below.
          if (!string.IsNullOrEmpty(err) && err.StartsWith(aeCore.g[107]))
            err = null;

          if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
            err = /*Canceled by user*/aeCore.g[48];

          // The table is built from the child's returned message, so the current table is replaced
          // even when no error occurred.
          aeTable Aeln74N05ykPRVa = aeCore.AeJYxJ(err);
          Aekxz5w["ᴁ Current Table"] = Aeln74N05ykPRVa;
        }
        catch (System.Exception AesISwSU)
        {
          // The exception is logged and turned into an '!Exception' message. The current table is
          // replaced only if the failure came after that point in the try block.
          aeCore.AeqbzQ(aeCore.g[548], AesISwSU);
          err = "!Exception " + aeCore.g[548] + aeCore.AeKb0q6z + AesISwSU?.Message;
        }
        if (err != null && err.StartsWith(aeCore.g[107])) err = null;
      }
      else if (!string.IsNullOrEmpty(Aeui7yvyNhXW0Bx5t))
      {
        err = await AeJ6v0y5b(Aeui7yvyNhXW0Bx5t);
      }
      else if (!string.IsNullOrEmpty(Aemm5bJ))
      {// By any other commandline program
        try
        {
          await System.Threading.Tasks.Task.Delay(50);
          // Standard output is redirected, which requires UseShellExecute to be false. ReadToEnd
          // waits until the program closes its output before the table is built.
          System.Diagnostics.ProcessStartInfo AeSey7 = new System.Diagnostics.ProcessStartInfo(Aemm5bJ, AeS7N1Ns);
          AeSey7.RedirectStandardOutput = true;
          AeSey7.UseShellExecute = false;
          System.Diagnostics.Process Ae4ttx = new System.Diagnostics.Process();
          Ae4ttx.StartInfo = AeSey7;
          Ae4ttx.Start();
          aeTable Aeln74N05ykPRVa = aeCore.AeJYxJ(Ae4ttx.StandardOutput.ReadToEnd());
          Aekxz5w["ᴁ Current Table"] = Aeln74N05ykPRVa;
          await System.Threading.Tasks.Task.Delay(50);
        }
        catch (System.Exception AesISwSU)
        {
          aeCore.AeqbzQ(aeCore.g[822], AesISwSU);
          err = "!Exception " + aeCore.g[822] + aeCore.AeKb0q6z + AesISwSU?.Message;
        }
      }
      // Null means success or a message treated as harmless. Any other value is the error or
      // cancellation text for the caller.
      return err;
    }

    #endregion

  }
}
