// Stand-in part of the Jet engine: turns Access SQL into SQLite's. "?", "[?]", "@names" and the bare names that
// are no column of the query's tables but name a parameter become positional markers, numbered in order of first appearance as Jet
// binds them; "TOP n" becomes "LIMIT n"; "a ^ b" becomes JETPOW(a, b); Mod, &, True and False become
// %, ||, -1 and 0; "double-quoted" text becomes 'single-quoted'; a name after a dot, and Limit (no Jet
// keyword), is bracketed, so that a column such as Group or Limit is no keyword. CBOOL, CDBL, IIF, FORMAT and FIRST are functions of the
// connection; the type of a CBOOL/CDBL/CINT/CLNG/CSTR result is kept for the column it is named as
// (CBOOL gives Jet's Integer -1 or 0), as is the integer type of a whole number literal selected as a column.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Microsoft.Jet.OLEDB
{
  internal static class JetSql
  {
    private static readonly Dictionary<string, Type> ConversionTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
    {
      { "CBOOL", typeof(short) }, { "CDBL", typeof(double) }, { "CINT", typeof(short) }, { "CLNG", typeof(int) }, { "CSTR", typeof(string) },
    };

    public static string Translate(string sql, IList<string> parameterNames, IDictionary<string, HashSet<string>> tables, out int markers, out Dictionary<string, Type> hints)
    {
      List<string> tokens = Tokenize(sql);
      HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      foreach (string table in tokens.Select(t => t.Trim('[', ']')).Where(tables.ContainsKey).Distinct(StringComparer.OrdinalIgnoreCase).ToList())
      {
        columns.UnionWith(tables[table]);
      }
      hints = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
      Dictionary<string, int> named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
      HashSet<string> parameters = new HashSet<string>(parameterNames, StringComparer.OrdinalIgnoreCase);
      Stack<KeyValuePair<int, string>> limits = new Stack<KeyValuePair<int, string>>();
      HashSet<int> skipped = new HashSet<int>();
      List<string> output = new List<string>();
      int depth = 0;
      int next = 0;

      for (int i = 0; i < tokens.Count; i++)
      {
        if (skipped.Contains(i))
        {
          continue;
        }
        string token = tokens[i];
        string upper = token.ToUpperInvariant();
        int after = NextSolid(tokens, i);
        string previous = PreviousSolid(tokens, i);

        if (token == "?" || token == "[?]")
        {
          output.Add(Marker(next++));
        }
        else if (token == "(")
        {
          depth++;
          output.Add(token);
        }
        else if (token == ")" || token == ";")
        {
          while (limits.Count > 0 && limits.Peek().Key == depth)
          {
            output.Add(" LIMIT " + limits.Pop().Value + " ");
          }
          if (token == ")")
          {
            depth--;
          }
          output.Add(token);
        }
        else if (token == "&")
        {
          output.Add("||");
        }
        else if (token[0] == '"')
        {
          output.Add("'" + token.Substring(1, token.Length - 2).Replace("\"\"", "\"").Replace("'", "''") + "'");
        }
        else if (!IsName(token))
        {
          // A whole number selected as a column ("-1.0 AS x") is an Integer/Long to Jet.
          int alias = after < 0 ? -1 : NextSolid(tokens, after);
          decimal number;
          if (char.IsDigit(token[0]) && alias >= 0 && tokens[after].Equals("AS", StringComparison.OrdinalIgnoreCase)
              && decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out number) && number == decimal.Truncate(number))
          {
            hints[tokens[alias].Trim('[', ']')] = typeof(int);
          }
          output.Add(token);
        }
        else if (previous == "." || upper == "LIMIT")
        {
          output.Add("[" + token + "]");
        }
        else if (upper == "SELECT")
        {
          output.Add(token);
          int top = after;
          if (top >= 0 && (tokens[top].Equals("DISTINCT", StringComparison.OrdinalIgnoreCase) || tokens[top].Equals("ALL", StringComparison.OrdinalIgnoreCase)))
          {
            top = NextSolid(tokens, top);
          }
          int count = top < 0 ? -1 : NextSolid(tokens, top);
          if (count >= 0 && tokens[top].Equals("TOP", StringComparison.OrdinalIgnoreCase) && char.IsDigit(tokens[count][0]))
          {
            limits.Push(new KeyValuePair<int, string>(depth, tokens[count]));
            for (int s = top; s <= count; s++)
            {
              skipped.Add(s);
            }
          }
        }
        else if (upper == "MOD")
        {
          output.Add("%");
        }
        else if (upper == "TRUE" || upper == "FALSE")
        {
          output.Add(upper == "TRUE" ? "-1" : "0");
        }
        else if (after >= 0 && tokens[after] == "(")
        {
          Type type;
          if (ConversionTypes.TryGetValue(token, out type))
          {
            int close = Matching(tokens, after);
            int asKeyword = NextSolid(tokens, close);
            int alias = asKeyword < 0 ? -1 : NextSolid(tokens, asKeyword);
            if (alias >= 0 && tokens[asKeyword].Equals("AS", StringComparison.OrdinalIgnoreCase))
            {
              hints[tokens[alias].Trim('[', ']')] = type;
            }
          }
          output.Add(token);
        }
        else if (token[0] == '@' || (parameters.Contains(token) && !columns.Contains(token)))
        {
          int position;
          if (!named.TryGetValue(token, out position))
          {
            position = next++;
            named[token] = position;
          }
          output.Add(Marker(position));
        }
        else
        {
          output.Add(token);
        }
      }
      while (limits.Count > 0)
      {
        output.Add(" LIMIT " + limits.Pop().Value);
      }

      RewritePowers(output);
      markers = next;
      return string.Concat(output);
    }

    private static string Marker(int position)
    {
      return "@p" + position.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Jet's ^ binds tightest: its operands are a name, number, marker, call or parenthesis.</summary>
    private static void RewritePowers(List<string> output)
    {
      int power;
      while ((power = output.IndexOf("^")) >= 0)
      {
        int left = PreviousSolidIndex(output, power);
        if (output[left] == ")")
        {
          left = MatchingBack(output, left);
          int function = PreviousSolidIndex(output, left);
          if (function >= 0 && IsName(output[function]))
          {
            left = function;
          }
        }
        else
        {
          while (left >= 2 && output[left - 1] == "." && IsName(output[left - 2]))
          {
            left -= 2;
          }
        }

        int right = NextSolid(output, power);
        if (output[right] == "-" || output[right] == "+")
        {
          right = NextSolid(output, right);
        }
        if (IsName(output[right]) && NextSolid(output, right) >= 0 && output[NextSolid(output, right)] == "(")
        {
          right = NextSolid(output, right);
        }
        if (output[right] == "(")
        {
          right = Matching(output, right);
        }
        else
        {
          while (right + 2 < output.Count && output[right + 1] == "." && IsName(output[right + 2]))
          {
            right += 2;
          }
        }

        string baseText = string.Concat(output.GetRange(left, power - left));
        string exponentText = string.Concat(output.GetRange(power + 1, right - power));
        output.RemoveRange(left, right - left + 1);
        output.InsertRange(left, new[] { "JETPOW", "(", baseText, ",", exponentText, ")" });
      }
    }

    private static bool IsName(string token)
    {
      return token.Length > 0 && (char.IsLetter(token[0]) || token[0] == '_' || token[0] == '[' || token[0] == '@');
    }

    private static int NextSolid(List<string> tokens, int index)
    {
      for (int i = index + 1; i < tokens.Count; i++)
      {
        if (!char.IsWhiteSpace(tokens[i][0]))
        {
          return i;
        }
      }
      return -1;
    }

    private static int PreviousSolidIndex(List<string> tokens, int index)
    {
      for (int i = index - 1; i >= 0; i--)
      {
        if (!char.IsWhiteSpace(tokens[i][0]))
        {
          return i;
        }
      }
      return -1;
    }

    private static string PreviousSolid(List<string> tokens, int index)
    {
      int i = PreviousSolidIndex(tokens, index);
      return i < 0 ? null : tokens[i];
    }

    private static int Matching(List<string> tokens, int open)
    {
      int depth = 0;
      for (int i = open; i < tokens.Count; i++)
      {
        depth += tokens[i] == "(" ? 1 : tokens[i] == ")" ? -1 : 0;
        if (depth == 0)
        {
          return i;
        }
      }
      return tokens.Count - 1;
    }

    private static int MatchingBack(List<string> tokens, int close)
    {
      int depth = 0;
      for (int i = close; i >= 0; i--)
      {
        depth += tokens[i] == ")" ? 1 : tokens[i] == "(" ? -1 : 0;
        if (depth == 0)
        {
          return i;
        }
      }
      return 0;
    }

    private static List<string> Tokenize(string sql)
    {
      List<string> tokens = new List<string>();
      int i = 0;
      while (i < sql.Length)
      {
        char c = sql[i];
        int start = i;
        if (char.IsWhiteSpace(c))
        {
          while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
        }
        else if (c == '\'' || c == '"')
        {
          i++;
          while (i < sql.Length && (sql[i] != c || (i + 1 < sql.Length && sql[i + 1] == c && ++i > 0))) i++;
          i++;
        }
        else if (c == '[')
        {
          while (i < sql.Length && sql[i] != ']') i++;
          i++;
        }
        else if (char.IsDigit(c))
        {
          while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
          if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
          {
            i += 2;
            while (i < sql.Length && char.IsDigit(sql[i])) i++;
          }
        }
        else if (char.IsLetter(c) || c == '_' || (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')))
        {
          i++;
          while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
        }
        else if (i + 1 < sql.Length && new[] { "<=", ">=", "<>", "!=", "||" }.Contains(sql.Substring(i, 2)))
        {
          i += 2;
        }
        else
        {
          i++;
        }
        tokens.Add(sql.Substring(start, Math.Min(i, sql.Length) - start));
      }
      return tokens;
    }
  }
}
