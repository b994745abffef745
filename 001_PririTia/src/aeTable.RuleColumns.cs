/*
 * Derives new text columns on an aeTable from columns it already holds. AeJjQk reads one source
 * column and picks a path from that column's type code (1 text, 2 number, 3 date). It tests each
 * row against an ordered list of rules and writes the first matching rule's result, or a default,
 * into a new column added to the table. AddRuleColumn does the same, but each rule names its own
 * column, so rules of different types can share one list, and it checks a token for cancellation.
 * ConcatenateColumns joins the text form of several columns row by row into a new column and can
 * then remove the source columns. Each method changes this table in place and returns it, except
 * on cancellation, when an error table is returned.
 */
using static PririTia.WorkbookPane;

namespace PririTia
{
  public partial class aeTable
  {
    #region aeTable

    /// <summary>
    /// Each rule string is split on raldaDex.MessageSeparator into operator, comparison value and
    /// result, and a missing part leaves null. For each row the rules are tried in list order and
    /// the first match wins, so list order sets priority. For example, with rules "greater than 100
    /// gives Big" and then "greater than 10 gives Mid", 150 gives Big, 50 gives Mid and 5 gets the
    /// default Ae0kXQY. A row that matches nothing, when the default is empty, stays null.
    /// </summary>
    public aeTable AeJjQk(string AevbX0g, string AeJWJ9q, string Ae0kXQY, List<string> AejW6jj)
    {
      // Finds the source column by exact name. With duplicate names, the first one is used because
      // of the break.
      int sourceIndex = -1;
      int sourceKind = 0;
      for (int col = 0; col < ColumnNames.Count; col++)
      {
        if (ColumnNames[col] == AevbX0g)
        {
          sourceIndex = col;
          sourceKind = ColumnTypeCodes[col];
          break;
        }
      }
      // When no column has that name, the table comes back unchanged and no column is added.
      if (sourceIndex == -1)
      {
        return this;
      }

      string[] newValues = new string[RowCount];
      // The target column is added before any rule is parsed. If the source type code is not 1, 2
      // or 3, no case runs and the column stays all null.
      addColumn(newValues, AeJWJ9q);

      // This relies on addColumn putting the new column last. Results are written through TextData
      // at this index.
      int targetIndex = ColumnNames.Count - 1;
      int ruleCount = AejW6jj.Count;

      switch (sourceKind)
      {
        // TEXT
        case 1:
          var textOperators = new TextMatchType[ruleCount];
          var matchTexts = new string[ruleCount];
          var textResults = new string[ruleCount];
          for (int rule = 0; rule < ruleCount; rule++)
          {
            string ruleText = AejW6jj[rule] ?? "";
            // A rule text that ends in a space followed by "♦" gets one more space before the
            // split. The split keeps empty entries, so each part keeps its position.
            if (ruleText.EndsWith(' ' + "♦"))
            {
              ruleText += " ";
            }

            string[] parts = ruleText.Split(new[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            if (parts.Length > 0)
            {
              textOperators[rule] = WorkbookPane.ParseTextMatchType(parts[0]);
            }
            if (parts.Length > 1)
            {
              matchTexts[rule] = parts[1];
            }
            if (parts.Length > 2)
            {
              textResults[rule] = parts[2];
            }
          }

          // Every cell is tested against the rules parsed above, in rule order.
          var sourceTexts = TextData[sourceIndex];
          for (int x = 0; x < RowCount; x++)
          {
            string value = sourceTexts[x];
            string result = null;

            for (int rule = 0; rule < ruleCount; rule++)
            {
              string matchText = matchTexts[rule];
              TextMatchType op = textOperators[rule];

              // For an empty or null cell, only the two equality operators and the
              // Ae7k5vBv/Aex0zzG pair can match. Every other operator is skipped for that cell,
              // because the pattern switch below sits only in the non-empty branch.
              if (string.IsNullOrEmpty(value))
              {
                // An equality rule matches an empty cell only when its match text is empty too.
                // With match text "" a null cell matches, but with "x" the rule is skipped and the
                // next one is tried.
                if (op == TextMatchType.AevXjB || op == TextMatchType.AeXvkj)
                {
                  if (!string.IsNullOrEmpty(matchText))
                  {
                    continue;
                  }
                  result = textResults[rule];
                  break;
                }
                else if (op == TextMatchType.Ae7k5vBv || op == TextMatchType.Aex0zzG)
                {
                  result = textResults[rule];
                  break;
                }
              }
              else
              {
                // These operator pairs act on any non-empty value and ignore the match text. They,
                // like the two raldaDex.AeXbQJ branches below, end the rule loop as soon as they
                // apply, even when the rule's result text is empty. In that case no later rule is
                // tried and the default fills in.
                if (op == TextMatchType.Ae5xJvZ || op == TextMatchType.AeJ4q6yG)
                {
                  result = textResults[rule];
                  break;
                }
                else if (op == TextMatchType.AejYyG || op == TextMatchType.Ae0q8w3z2w)
                {
                  // When the test fails, only this rule is skipped, and the next rule is tried.
                  if (!raldaDex.AeXbQJ(value))
                  {
                    continue;
                  }

                  result = textResults[rule];
                  break;
                }
                else if (op == TextMatchType.Ae1j0zZk || op == TextMatchType.AeQq2vJ)
                {
                  if (raldaDex.AeXbQJ(value))
                  {
                    continue;
                  }

                  result = textResults[rule];
                  break;
                }

                // The pattern operators need non-empty match text, so such a rule never matches
                // when its text is empty. Contains without a comparison argument is ordinal and
                // case-sensitive, like the Ordinal cases.
                if (!string.IsNullOrEmpty(matchText))
                {
                  switch (op)
                  {
                    case TextMatchType.AejxBZ: if (value.StartsWith(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.Ae1x9vXg: if (value.StartsWith(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.Ae7xZ9z7b: if (value.Contains(matchText)) result = textResults[rule]; break;
                    case TextMatchType.Ae9kvBX: if (value.Contains(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.Ae2j4yy3w: if (value.EndsWith(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.Ae9kJ1j8b: if (value.EndsWith(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.AeXvkj: if (value.Equals(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.AevXjB: if (value.Equals(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.Ae6qBZ4g: if (!value.StartsWith(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.Ae1jVB8q: if (!value.StartsWith(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.AeJQyW: if (!value.Contains(matchText)) result = textResults[rule]; break;
                    case TextMatchType.AeX3jKG: if (!value.Contains(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.Ae2jz3z7x: if (!value.EndsWith(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.Aex4zQk: if (!value.EndsWith(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.AeJvBJ: if (!value.Equals(matchText, StringComparison.Ordinal)) result = textResults[rule]; break;
                    case TextMatchType.Aexw7y2w: if (!value.Equals(matchText, StringComparison.OrdinalIgnoreCase)) result = textResults[rule]; break;
                    case TextMatchType.AeXzq5q:
                    case TextMatchType.Ae9jZ6zj:
                      // The match text is used as a regular expression with default options. An
                      // invalid pattern makes Regex.Match throw, and this method does not catch
                      // it.
                      if (System.Text.RegularExpressions.Regex.Match(value, matchText).Success) result = textResults[rule];
                      break;
                    case TextMatchType.Aej5qW0z:
                    case TextMatchType.Ae3qJGj:
                      if (!System.Text.RegularExpressions.Regex.Match(value, matchText).Success) result = textResults[rule];
                      break;
                  }
                  // The break inside the switch leaves only the switch; this one leaves the rule
                  // loop. A matching rule whose result text is empty counts as no match, so later
                  // rules are still tried.
                  if (!string.IsNullOrEmpty(result)) break;
                }
              }
            }

            // The default is used only when no rule produced a non-empty result.
            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(Ae0kXQY))
            {
              result = Ae0kXQY;
            }
            // Empty results are never written, so such cells keep the null they got when the
            // column was added.
            if (!string.IsNullOrEmpty(result)) TextData[targetIndex][x] = result;
          }
          return this;

        // NUMBER
        case 2:
          string[] numberResults = new string[ruleCount];
          var numberOperators = new NumberMatchType[ruleCount];
          double?[] numberBounds = new double?[ruleCount];
          for (int rule = 0; rule < ruleCount; rule++)
          {
            string ruleText = AejW6jj[rule] ?? "";
            if (ruleText.EndsWith(' ' + "♦"))
            {
              ruleText += " ";
            }

            // Split always returns at least one element, so parts[0] is safe here even without a
            // length check.
            string[] parts = ruleText.Split(new[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            string opText = parts[0];
            numberOperators[rule] = WorkbookPane.ParseNumberMatchType(opText);
            // double.TryParse uses the current culture. A missing or unparseable bound stays null,
            // and then the rule never matches.
            if (parts.Length > 1 && double.TryParse(parts[1], out double parsed))
            { numberBounds[rule] = parsed; }
            if (parts.Length > 2) numberResults[rule] = parts[2];
          }

          var sourceNumbers = NumberData[sourceIndex];
          for (int x = 0; x < RowCount; x++)
          {
            double? value = sourceNumbers[x];
            string result = null;
            for (int rule = 0; rule < ruleCount; rule++)
            {
              double? bound = numberBounds[rule];
              NumberMatchType op = numberOperators[rule];
              // A null cell or a null bound skips the rule. Comparisons are exact, so a cell
              // holding 0.1 + 0.2 does not equal a bound of 0.3.
              if (value != null && bound != null)
              {
                switch (op)
                {
                  case NumberMatchType.AevXjB: if (value == bound) result = numberResults[rule]; break;
                  case NumberMatchType.AexJk3b: if (value > bound) result = numberResults[rule]; break;
                  case NumberMatchType.AeQ5j0gZ: if (value >= bound) result = numberResults[rule]; break;
                  case NumberMatchType.Ae6k3jJ7g: if (value < bound) result = numberResults[rule]; break;
                  case NumberMatchType.Aeq1w4zg: if (value <= bound) result = numberResults[rule]; break;
                  case NumberMatchType.Aexw7y2w: if (value != bound) result = numberResults[rule]; break;
                }

                if (!string.IsNullOrEmpty(result))
                {
                  break;
                }
              }
            }
            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(Ae0kXQY))
            {
              result = Ae0kXQY;
            }
            if (!string.IsNullOrEmpty(result)) TextData[targetIndex][x] = result;
          }
          return this;

        // DATE
        case 3:
          string[] dateResults = new string[ruleCount];
          var dateOperators = new DateMatchType[ruleCount];
          DateTime?[] dateBounds = new DateTime?[ruleCount];
          for (int rule = 0; rule < ruleCount; rule++)
          {
            string ruleText = AejW6jj[rule] ?? "";
            if (ruleText.EndsWith(' ' + "♦"))
            {
              ruleText += " ";
            }

            string[] parts = ruleText.Split(new[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            string opText = parts[0];
            dateOperators[rule] = WorkbookPane.ParseDateMatchType(opText);
            // DateTime.TryParse uses the current culture. A bound given without a time parses to
            // midnight, so equality matches only cells whose time of day is also midnight.
            if (parts.Length > 1 && DateTime.TryParse(parts[1], out DateTime parsedDate))
            {
              dateBounds[rule] = parsedDate;
            }
            if (parts.Length > 2) dateResults[rule] = parts[2];
          }
          var sourceDates = DateData[sourceIndex];
          for (int x = 0; x < RowCount; x++)
          {
            DateTime? value = sourceDates[x];
            string result = null;
            for (int rule = 0; rule < ruleCount; rule++)
            {
              DateTime? bound = dateBounds[rule];
              DateMatchType op = dateOperators[rule];
              // A null cell skips every rule. A null bound skips only the six comparison
              // operators.
              if (value != null)
              {
                switch (op)
                {
                  case DateMatchType.AevXjB:
                    if (bound != null && value == bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  case DateMatchType.Aexw7y2w:
                    if (bound != null && value != bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  case DateMatchType.Ae8vBBq:
                    if (bound != null && value > bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  case DateMatchType.AeJvVG:
                    if (bound != null && value >= bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  case DateMatchType.AeVX9jk:
                    if (bound != null && value < bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  case DateMatchType.AeJXVg:
                    if (bound != null && value <= bound)
                    {
                      result = dateResults[rule];
                    }

                    break;
                  // These two operators ignore the bound and build the result from the cell value
                  // through raldaDex helpers. A non-empty string here ends the rule loop, so rules
                  // after it are never reached for non-null cells.
                  case DateMatchType.Ae5j1y9wz:
                    result = raldaDex.AeJ1xyB(value.Value).ToString();
                    break;
                  case DateMatchType.AeKg1v8q:
                    result = raldaDex.AekJ8bz(value.Value).ToString(raldaDex.g[1110]);
                    break;
                }

                if (!string.IsNullOrEmpty(result))
                {
                  break;
                }
              }
            }
            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(Ae0kXQY))
            {
              result = Ae0kXQY;
            }
            if (!string.IsNullOrEmpty(result))
            {
              TextData[targetIndex][x] = result;
            }
          }
          return this;
      }
      return this;
    }

    /// <summary>
    /// Each rule must split into exactly four parts: column name, operator, comparison value and
    /// result. A rule with another part count, or one naming no existing column, keeps kind 0 and
    /// is ignored in the row loop. Rules on different columns can be mixed, and the first match in
    /// list order wins. With rule 0 "number column greater than 10 gives High" and rule 1 "text
    /// column equals x gives X", a row holding 12 and "x" gets High, and a row holding 3 and "x"
    /// gets X.
    /// </summary>
    public async Task<aeTable> AddRuleColumn(string AeJWJ9q, string Ae0kXQY, List<string> Ae3j1v9wy, CancellationTokenSource cts)
    {
      string[] newValues = new string[RowCount];
      // The target column is added before parsing, so it is already on this table if a
      // cancellation return follows.
      addColumn(newValues, AeJWJ9q);

      int targetIndex = ColumnNames.Count - 1;
      int ruleCount = Ae3j1v9wy.Count;

      // These parallel arrays are indexed by rule, and each rule fills only the operator and bound
      // slots for its own column type.
      int[] ruleColumns = new int[ruleCount];
      int[] ruleKinds = new int[ruleCount];
      TextMatchType[] textOperators = new TextMatchType[ruleCount];
      NumberMatchType[] numberOperators = new NumberMatchType[ruleCount];
      DateMatchType[] dateOperators = new DateMatchType[ruleCount];
      string[] textBounds = new string[ruleCount];
      double?[] numberBounds = new double?[ruleCount];
      DateTime?[] dateBounds = new DateTime?[ruleCount];
      string[] results = new string[ruleCount];

      for (int rule = 0; rule < Ae3j1v9wy.Count; rule++)
      {
        string[] parts = Ae3j1v9wy[rule].Split(new[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
        if (parts.Length == 4)
        {
          string columnName = parts[0];
          for (int col = 0; col < ColumnNames.Count; col++)
          {
            // Matches the first column with this exact name. The type code of that column decides
            // how parts 1 and 2 are read.
            if (ColumnNames[col] == columnName)
            {
              ruleColumns[rule] = col;
              int kind = ColumnTypeCodes[col];
              ruleKinds[rule] = kind;
              switch (kind)
              {
                case 1: // TEXT
                  textOperators[rule] = WorkbookPane.ParseTextMatchType(parts[1]);
                  textBounds[rule] = parts[2];
                  results[rule] = parts[3];
                  break;
                case 2: // NUMBER
                  numberOperators[rule] = WorkbookPane.ParseNumberMatchType(parts[1]);
                  // An unparseable number or date bound stays null, so comparison rules on it
                  // never match.
                  if (double.TryParse(parts[2], out double parsedNumber))
                  { numberBounds[rule] = parsedNumber; }
                  results[rule] = parts[3];
                  break;
                case 3: // DATE
                  dateOperators[rule] = WorkbookPane.ParseDateMatchType(parts[1]);
                  if (DateTime.TryParse(parts[2], out DateTime parsedDate))
                  { dateBounds[rule] = parsedDate; }
                  results[rule] = parts[3];
                  break;
              }
              break;
            }
          }
        }
      }

      // The first cancellation check runs after parsing and before any row is written. Task.Yield
      // is the method's only await, so without cancellation the whole method runs synchronously on
      // the caller's thread.
      if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.ErrorTable(raldaDex.g[48]); }

      for (int x = 0; x < RowCount; x++)
      {
        string result = null;
        for (int rule = 0; rule < Ae3j1v9wy.Count; rule++)
        {
          // Text rules follow the same matching as in AeJjQk, but the value comes from the rule's
          // own column in this row.
          if (ruleKinds[rule] == 1)
          {
            var textColData = TextData[ruleColumns[rule]];
            string bound = textBounds[rule];
            TextMatchType op = textOperators[rule];
            string value = textColData[x];

            // An empty cell can match only the equality pair (when the bound is also empty) and
            // the Ae7k5vBv/Aex0zzG pair. Other text rules fall through here and the next rule is
            // tried.
            if (string.IsNullOrEmpty(value))
            {
              if (op == TextMatchType.AevXjB || op == TextMatchType.AeXvkj)
              {
                if (!string.IsNullOrEmpty(bound))
                {
                  continue;
                }
                result = results[rule]; break;
              }
              else if (op == TextMatchType.Ae7k5vBv || op == TextMatchType.Aex0zzG)
              {
                result = results[rule]; break;
              }
            }
            else
            {
              // Like in AeJjQk, these special pairs end the loop even when the rule's result text
              // is empty.
              if (op == TextMatchType.Ae5xJvZ || op == TextMatchType.AeJ4q6yG)
              {
                result = results[rule]; break;
              }
              else if (op == TextMatchType.AejYyG || op == TextMatchType.Ae0q8w3z2w)
              {
                if (!raldaDex.AeXbQJ(value))
                {
                  // Only this rule is skipped here, so later rules on other columns are still
                  // tried.
                  continue;
                }

                result = results[rule]; break;
              }
              else if (op == TextMatchType.Ae1j0zZk || op == TextMatchType.AeQq2vJ)
              {
                if (raldaDex.AeXbQJ(value))
                {
                  continue;
                }

                result = results[rule]; break;
              }

              // The pattern switch needs a non-empty bound. Its break leaves only the switch, so
              // the check below ends the rule loop on a non-empty result.
              if (!string.IsNullOrEmpty(bound))
              {
                switch (op)
                {
                  case TextMatchType.AejxBZ: if (value.StartsWith(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.Ae1x9vXg: if (value.StartsWith(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.Ae7xZ9z7b: if (value.Contains(bound)) result = results[rule]; break;
                  case TextMatchType.Ae9kvBX: if (value.Contains(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.Ae2j4yy3w: if (value.EndsWith(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.Ae9kJ1j8b: if (value.EndsWith(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.AeXvkj: if (value.Equals(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.AevXjB: if (value.Equals(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.Ae6qBZ4g: if (!value.StartsWith(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.Ae1jVB8q: if (!value.StartsWith(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.AeJQyW: if (!value.Contains(bound)) result = results[rule]; break;
                  case TextMatchType.AeX3jKG: if (!value.Contains(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.Ae2jz3z7x: if (!value.EndsWith(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.Aex4zQk: if (!value.EndsWith(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.AeJvBJ: if (!value.Equals(bound, StringComparison.Ordinal)) result = results[rule]; break;
                  case TextMatchType.Aexw7y2w: if (!value.Equals(bound, StringComparison.OrdinalIgnoreCase)) result = results[rule]; break;
                  case TextMatchType.AeXzq5q:
                  case TextMatchType.Ae9jZ6zj:
                    if (System.Text.RegularExpressions.Regex.Match(value, bound).Success) result = results[rule]; break;
                  case TextMatchType.Aej5qW0z:
                  case TextMatchType.Ae3qJGj:
                    if (!System.Text.RegularExpressions.Regex.Match(value, bound).Success) result = results[rule]; break;
                }

                if (!string.IsNullOrEmpty(result))
                {
                  break;
                }
              }
            }
          }
          else if (ruleKinds[rule] == 2)
          {
            var numColData = NumberData[ruleColumns[rule]];
            double? bound = numberBounds[rule];
            NumberMatchType op = numberOperators[rule];
            double? value = numColData[x];
            // A null cell or a null bound skips a number rule. Matching is exact double
            // comparison.
            if (value != null && bound != null)
            {
              switch (op)
              {
                case NumberMatchType.AevXjB: if (value == bound) result = results[rule]; break;
                case NumberMatchType.AexJk3b: if (value > bound) result = results[rule]; break;
                case NumberMatchType.AeQ5j0gZ: if (value >= bound) result = results[rule]; break;
                case NumberMatchType.Ae6k3jJ7g: if (value < bound) result = results[rule]; break;
                case NumberMatchType.Aeq1w4zg: if (value <= bound) result = results[rule]; break;
                case NumberMatchType.Aexw7y2w: if (value != bound) result = results[rule]; break;
              }

              if (!string.IsNullOrEmpty(result))
              {
                break;
              }
            }
          }
          else if (ruleKinds[rule] == 3)
          {
            var dateColData = DateData[ruleColumns[rule]];
            DateTime? bound = dateBounds[rule];
            DateMatchType op = dateOperators[rule];
            DateTime? value = dateColData[x];
            // A null date cell skips the rule. The comparison operators also need a parsed bound.
            if (value != null)
            {
              switch (op)
              {
                case DateMatchType.AevXjB: if (bound != null && value == bound) result = results[rule]; break;
                case DateMatchType.Aexw7y2w: if (bound != null && value != bound) result = results[rule]; break;
                case DateMatchType.Ae8vBBq: if (bound != null && value > bound) result = results[rule]; break;
                case DateMatchType.AeJvVG: if (bound != null && value >= bound) result = results[rule]; break;
                case DateMatchType.AeVX9jk: if (bound != null && value < bound) result = results[rule]; break;
                case DateMatchType.AeJXVg: if (bound != null && value <= bound) result = results[rule]; break;
                // These two operators ignore the bound and derive the result from the cell value
                // alone.
                case DateMatchType.Ae5j1y9wz: result = raldaDex.AeJ1xyB(value.Value).ToString(); break;
                case DateMatchType.AeKg1v8q: result = raldaDex.AekJ8bz(value.Value).ToString(raldaDex.g[1110]); break;
              }
              if (!string.IsNullOrEmpty(result))
              {
                break;
              }
            }
          }
        }

        // The default is used only when no rule produced a non-empty result, and empty results are
        // never written.
        if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(Ae0kXQY))
        {
          result = Ae0kXQY;
        }

        if (!string.IsNullOrEmpty(result)) TextData[targetIndex][x] = result;
        // Checked after each row. Rows already written stay in the new column of this table while
        // the error table is returned.
        if (cts.IsCancellationRequested) { return raldaDex.ErrorTable(raldaDex.g[48]); }
      }
      return this;
    }

    /// <summary>
    /// Joins the ColumnAsText values of the listed column indices, in list order, with the
    /// separator into a new column called name. With separator "-" and values "a", "" and "c",
    /// skipBlanks true gives "a-c" and false gives "a--c". With skipBlanks, a row whose values are
    /// all empty gets no builder and stays null.
    /// </summary>
    public async Task<aeTable> ConcatenateColumns(List<int> columns, string separator, bool removeSourceColumns, bool skipBlanks, string name, CancellationTokenSource cts)
    {
      string[] joined = new string[RowCount];
      var builders = new System.Text.StringBuilder[RowCount];

      for (int col = 0; col < columns.Count; col++)
      {
        var columnTexts = ColumnAsText(columns[col]);
        for (int x = 0; x < RowCount; x++)
        {
          string value = columnTexts[x];
          if (!skipBlanks || !string.IsNullOrEmpty(value))
          {
            // The first kept value starts the builder with no separator, so separators appear only
            // between values.
            if (builders[x] == null)
            {
              builders[x] = new System.Text.StringBuilder(value);
            }
            else
            {
              builders[x].Append(separator).Append(value);
            }
          }
        }
      }

      // The only cancellation check runs after all joining and before the column is added, so a
      // cancelled call leaves this table unchanged.
      if (cts.IsCancellationRequested) { await Task.Yield(); return raldaDex.ErrorTable(raldaDex.g[48]); }

      for (int x = 0; x < RowCount; x++)
      {
        if (builders[x] != null)
        {
          joined[x] = builders[x].ToString();
        }
      }

      // The joined column is added before any source column is removed.
      addColumn(joined, name);

      if (removeSourceColumns)
      {
        // Sorting in descending order removes the highest index first, so the lower indices still
        // point at their intended columns. This sorts the caller's list in place.
        columns.Sort();
        columns.Reverse();
        foreach (var columnIndex in columns)
        {
          RemoveColumn(columnIndex);
        }
      }
      return this;
    }

    #endregion aeTable
  }
}
