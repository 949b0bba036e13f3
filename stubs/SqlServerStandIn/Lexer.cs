// Stand-in for SQL Server: T-SQL tokens and statement boundaries.
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    /// <summary>One T-SQL token; its Kind: w word, v @variable, s string, n number, p punctuation.</summary>
    public class Tok
    {
        public char Kind; public string Text; public int Pos, End, Depth;
        public string Upper { get { return Text.ToUpperInvariant(); } }
        /// <summary>The name without brackets or quotes.</summary>
        public string Name { get { return Kind == 'w' && (Text[0] == '[' || Text[0] == '"') ? Text.Substring(1, Text.Length - 2) : Text; } }
        public bool Is(params string[] words) { return Kind == 'w' && words.Contains(Name.ToUpperInvariant()); }
    }

    public static class Lexer
    {
        static readonly string[] StatementStarts = { "INSERT", "UPDATE", "DELETE", "DECLARE", "IF", "BEGIN", "COMMIT", "ROLLBACK", "RETURN", "EXEC", "EXECUTE", "PRINT", "TRUNCATE", "USE", "WHILE", "CREATE", "ALTER", "DROP", "RAISERROR", "MERGE", "SAVE", "THROW", "BREAK", "CONTINUE" };

        public static List<Tok> Lex(string s)
        {
            var l = new List<Tok>(); int i = 0, d = 0;
            while (i < s.Length)
            {
                char c = s[i], nx = i + 1 < s.Length ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && nx == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
                if (c == '/' && nx == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
                int st = i; char k;
                if (c == '\'' || ((c == 'N' || c == 'n') && nx == '\''))
                {
                    if (c != '\'') i++;
                    i++;
                    while (i < s.Length) { if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { i += 2; continue; } i++; break; } i++; }
                    k = 's';
                }
                else if (c == '[' || c == '"') { int e = s.IndexOf(c == '[' ? ']' : '"', i + 1); i = e < 0 ? s.Length : e + 1; k = 'w'; }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    i++; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    k = c == '@' ? 'v' : 'w';
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(nx)))
                {
                    i++; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    k = 'n';
                }
                else
                {
                    i++; k = 'p';
                    // Of T-SQL's compound assignments only += and -= become one token, so *=, /=,
                    // %= and the others lex as two tokens, as do SQL Server's !< and !> operators.
                    if ((c == '<' || c == '>' || c == '!') && i < s.Length && (s[i] == '=' || s[i] == '>')) i++;
                    else if ((c == '|' && nx == '|') || ((c == '+' || c == '-') && nx == '=')) i++;
                }
                var t = new Tok { Kind = k, Text = s.Substring(st, i - st), Pos = st, End = i };
                if (k == 'p' && c == '(') t.Depth = d++; else if (k == 'p' && c == ')') t.Depth = --d; else t.Depth = d;
                l.Add(t);
            }
            return l;
        }

        public static string Text(string s, List<Tok> t, int a, int b)
        {
            return a >= b ? "" : s.Substring(t[a].Pos, t[b - 1].End - t[a].Pos);
        }

        static bool IsTranWord(List<Tok> t, int i) { return i + 1 < t.Count && t[i + 1].Is("TRAN", "TRANSACTION", "DISTRIBUTED"); }

        /// <summary>Index just after the statement that starts at a.</summary>
        public static int StmtEnd(List<Tok> t, int a, int to)
        {
            string first = t[a].Upper; int d0 = t[a].Depth, cases = 0; bool sawSet = false, sawSelect = first == "SELECT", altered = false;
            if (first == "BEGIN" || first == "COMMIT" || first == "ROLLBACK" || first == "SAVE")
            {
                int j = a + 1; if (j < to && t[j].Is("TRAN", "TRANSACTION", "WORK", "DISTRIBUTED")) j++;
                if (j < to && t[j - 1].Is("DISTRIBUTED") && t[j].Is("TRAN", "TRANSACTION")) j++;
                if (j < to && (t[j].Kind == 'v' || (t[j].Kind == 'w' && !StatementStarts.Contains(t[j].Upper) && !t[j].Is("SELECT", "SET", "END", "ELSE")))) j++;
                return j;
            }
            for (int i = a + 1; i < to; i++)
            {
                var k = t[i]; if (k.Depth != d0 || k.Text == "(" || k.Text == ")") continue;
                if (k.Text == ";") return i;
                if (k.Kind != 'w') continue;
                string u = k.Upper;
                if (u == "CASE") cases++;
                else if (u == "END") { if (cases > 0) cases--; else return i; }
                else if (u == "ELSE") { if (cases == 0) return i; }
                else if (u == "VALUES") sawSelect = true;
                else if (u == "ADD") altered = true;
                else if (StatementStarts.Contains(u))
                {
                    if ((u == "UPDATE" || u == "DELETE") && t[i - 1].Is("ON", "FOR") && first != "SET" || first == "GRANT" || first == "DENY" || first == "REVOKE") continue;
                    if (first == "WITH" && !sawSelect && (u == "INSERT" || u == "UPDATE" || u == "DELETE")) { first = u; continue; }
                    if ((u == "ALTER" || u == "DROP") && first == "ALTER" && !altered) { altered = true; continue; }
                    if ((u == "EXEC" || u == "EXECUTE") && first == "INSERT" && !sawSelect) { sawSelect = true; continue; }
                    return i;
                }
                else if (u == "SET") { if (first == "UPDATE" && !sawSet) { sawSet = true; continue; } if (first == "ALTER" || first == "CREATE") continue; return i; }
                else if (u == "SELECT")
                {
                    if (t[i - 1].Is("UNION", "ALL", "EXCEPT", "INTERSECT")) continue;
                    if ((first == "INSERT" || first == "WITH" || first == "CREATE" || first == "ALTER") && !sawSelect) { sawSelect = true; continue; }
                    return i;
                }
            }
            return to;
        }

        /// <summary>Index of the END closing the BEGIN at a.</summary>
        public static int BlockEnd(List<Tok> t, int a, int to)
        {
            int n = 0, d0 = t[a].Depth;
            for (int i = a; i < to; i++)
            {
                var k = t[i]; if (k.Depth != d0 || k.Kind != 'w') continue;
                if ((k.Upper == "BEGIN" && !IsTranWord(t, i)) || k.Upper == "CASE") n++;
                else if (k.Upper == "END" && --n == 0) return i;
            }
            throw new SqlError("BEGIN without END");
        }

        /// <summary>Index after one unit: a BEGIN..END block, an IF with its branches, or a statement.</summary>
        public static int UnitEnd(List<Tok> t, int a, int to)
        {
            while (a < to && t[a].Text == ";") a++;
            if (a >= to) return a;
            if (t[a].Is("BEGIN") && !IsTranWord(t, a))
            {
                int e = BlockEnd(t, a, to) + 1;
                if (e < to && t[e].Is("TRY", "CATCH")) e++;
                if (e < to && t[e].Is("BEGIN") && e + 1 < to && t[e + 1].Is("CATCH")) { e = BlockEnd(t, e, to) + 1; if (e < to && t[e].Is("CATCH")) e++; }
                return e;
            }
            if (t[a].Is("WHILE")) return UnitEnd(t, StmtEnd(t, a, to), to);
            if (t[a].Is("IF"))
            {
                int c = StmtEnd(t, a, to), b = UnitEnd(t, c, to), e = b;
                while (e < to && t[e].Text == ";") e++;
                return e < to && t[e].Is("ELSE") ? UnitEnd(t, e + 1, to) : b;
            }
            return StmtEnd(t, a, to);
        }

        /// <summary>Splits tokens a..b at top-level commas.</summary>
        public static List<int[]> SplitCommas(List<Tok> t, int a, int b)
        {
            var r = new List<int[]>(); if (a >= b) return r; int d0 = t[a].Depth, st = a;
            for (int i = a; i < b; i++) if (t[i].Text == "," && t[i].Depth == d0) { r.Add(new[] { st, i }); st = i + 1; }
            r.Add(new[] { st, b }); return r;
        }

        /// <summary>Index of the parenthesis closing the one at a.</summary>
        public static int Close(List<Tok> t, int a)
        {
            for (int i = a + 1; i < t.Count; i++) if (t[i].Text == ")" && t[i].Depth == t[a].Depth) return i;
            return t.Count;
        }
    }
}
