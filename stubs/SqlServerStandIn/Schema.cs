// Stand-in for SQL Server: CREATE TABLE / ALTER TABLE ADD mapped to SQLite tables and columns (types kept, IDENTITY
// by a trigger, DEFAULT, PRIMARY KEY and UNIQUE kept; NOT NULL, foreign keys and checks dropped). ALTER TABLE ADD of a
// missing table is refused (4902), CREATE TABLE of an existing one too (2714); other ALTER TABLE forms and added
// constraints are accepted without effect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns tokenized CREATE TABLE and ALTER TABLE ADD statements into SQLite DDL, with triggers
    /// imitating IDENTITY and SQL Server's date conversion error.
    /// </summary>
    static class Schema
    {
        static void Exec(SqliteConnection cn, string sql, params object[] ps)
        {
            using (var cmd = cn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < ps.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, Session.ToDb(ps[i])));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Reads "[cat].dbo.Text" at i: the schema prefix for SQLite ("" or "cat".) and the table name.</summary>
        static int Name(string sql, List<Tok> t, int i, Session ses, out string prefix, out string table)
        {
            var parts = new List<string> { t[i].Name };
            while (i + 1 < t.Count && t[i + 1].Text == ".") { i += 2; if (t[i].Text == ".") { parts.Add(""); i--; continue; } parts.Add(t[i].Name); }
            table = parts[parts.Count - 1]; prefix = table[0] == '#' || table[0] == '@' ? "temp." : "";
            if (parts.Count >= 3 && !parts[0].Equals(ses.Database, StringComparison.OrdinalIgnoreCase)) { ses.Attach(parts[0]); prefix = "\"" + parts[0] + "\"."; }
            return i + 1;
        }

        public static HashSet<string> Columns(SqliteConnection cn, string prefix, string table)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = cn.CreateCommand())
            {
                cmd.CommandText = "PRAGMA " + prefix + "table_info(\"" + table + "\")";
                using (var r = cmd.ExecuteReader()) while (r.Read()) set.Add(r.GetString(1));
            }
            return set;
        }

        /// <summary>decimal/numeric/money columns get SQLite's REAL affinity (declared "decimal real(18, 2)"), so that 5.0 stays 5.0 and divides as a decimal.</summary>
        public static string Affine(string type)
        {
            var m = Regex.Match(type, @"^(decimal|numeric|money|smallmoney)\b", RegexOptions.IgnoreCase); return m.Success ? type.Insert(m.Length, " real") : type;
        }

        public static string Collate(string type)
        {
            string d = type.ToLowerInvariant();
            return d.Contains("char") || d.Contains("text") || d == "uniqueidentifier" || d == "sysname" ? " COLLATE NOCASE" : "";
        }

        /// <summary>One column definition; null for a computed column. forAdd leaves out what ALTER TABLE ADD COLUMN can't take.</summary>
        static string ColumnDef(string sql, List<Tok> t, int s, int e, Session ses, bool forAdd, out bool identity)
        {
            identity = false;
            if (s + 1 >= e || t[s + 1].Is("AS")) return null;
            string name = t[s].Name; int j = s + 2; string type = t[s + 1].Name;
            if (j < e && t[j].Text == "(") { int c = Lexer.Close(t, j); string size = Lexer.Text(sql, t, j, c + 1); if (!size.ToLowerInvariant().Contains("max")) type += size; j = c + 1; }
            var o = new StringBuilder("\"" + name + "\" " + Affine(type) + Collate(type));
            for (; j < e; j++)
            {
                var k = t[j];
                // The IDENTITY seed and increment are skipped and values come from rowid, so
                // IDENTITY(100, 5) does not start at 100 or step by 5, unlike SQL Server.
                if (k.Is("IDENTITY")) { identity = true; if (j + 1 < e && t[j + 1].Text == "(") j = Lexer.Close(t, j + 1); }
                else if (k.Is("CONSTRAINT", "COLLATE")) j++;
                else if (k.Is("DEFAULT"))
                {
                    int a = j + 1, b = t[a].Text == "(" ? Lexer.Close(t, a) + 1 : (t[a].Text == "-" ? a + 2 : a + 1);
                    if (b < e && t[b].Text == "(" && t[a].Kind == 'w') b = Lexer.Close(t, b) + 1;
                    string expr = Lexer.Text(sql, t, a, b); j = b - 1;
                    string lit = expr; while (lit.StartsWith("(") && lit.EndsWith(")")) lit = lit.Substring(1, lit.Length - 2).Trim();
                    // For ALTER TABLE ADD only literal defaults survive, so an expression such as
                    // (getdate()) is dropped, unlike SQL Server, which accepts it there.
                    bool plain = Regex.IsMatch(lit, @"^(-?[\d.]+|N?'[^']*')$");
                    if (plain) o.Append(" DEFAULT " + Rewrite.Run(lit, ses));
                    else if (!forAdd) o.Append(" DEFAULT (" + Rewrite.Run(expr, ses) + ")");
                }
                else if (k.Is("PRIMARY") && !forAdd && !t[j - 1].Is("ON")) { o.Append(" PRIMARY KEY"); j++; }
                else if (k.Is("UNIQUE") && !forAdd) o.Append(" UNIQUE");
                else if (k.Is("REFERENCES", "CHECK", "FOREIGN")) break;
            }
            return o.ToString();
        }

        static void Identity(SqliteConnection cn, string prefix, string table, string col)
        {
            // The trigger fills the column only when it is NULL, so an explicit value is kept,
            // unlike SQL Server, which refuses one unless IDENTITY_INSERT is ON.
            Exec(cn, "CREATE TRIGGER IF NOT EXISTS " + prefix + "\"" + table + "__" + col + "_identity\" AFTER INSERT ON \"" + table + "\" WHEN NEW.\"" + col
                + "\" IS NULL BEGIN UPDATE \"" + table + "\" SET \"" + col + "\" = NEW.rowid WHERE rowid = NEW.rowid; END");
        }

        /// <summary>Text that is no date going into a date/time column is refused, as SQL Server refuses it (241).</summary>
        static void DateCheck(SqliteConnection cn, string prefix, string table, string col, string type)
        {
            if (!Regex.IsMatch(type, @"^(small)?date(time2?)?$", RegexOptions.IgnoreCase)) return;
            // An empty string passes and stays stored as text, unlike SQL Server, which turns ''
            // into 1900-01-01 for a datetime column.
            string when = " ON \"" + table + "\" WHEN typeof(NEW.\"" + col + "\") = 'text' AND NEW.\"" + col + "\" <> '' AND julianday(NEW.\"" + col
                + "\") IS NULL BEGIN SELECT RAISE(ABORT, 'Conversion failed when converting date and/or time from character string.'); END";
            Exec(cn, "CREATE TRIGGER IF NOT EXISTS " + prefix + "\"" + table + "__" + col + "_date\" BEFORE INSERT" + when);
            Exec(cn, "CREATE TRIGGER IF NOT EXISTS " + prefix + "\"" + table + "__" + col + "_date2\" BEFORE UPDATE OF \"" + col + "\"" + when);
        }

        public static void CreateTable(SqliteConnection cn, string sql, List<Tok> t, Session ses)
        {
            string prefix, table; int open = Name(sql, t, 2, ses, out prefix, out table);
            int close = Lexer.Close(t, open);
            var existing = Columns(cn, prefix, table);
            if (existing.Count > 0) throw new SqlError("There is already an object named '" + table + "' in the database.", 2714);
            var defs = new List<string>(); var idents = new List<string>(); var types = new Dictionary<string, string>();
            var items = new List<int[]>();
            foreach (var it in Lexer.SplitCommas(t, open + 1, close))
            {   // a table constraint written after the last column without a comma: "... NOT NULL CONSTRAINT PK PRIMARY KEY (c)"
                int s = it[0], e = it[1], x = Enumerable.Range(s + 1, Math.Max(0, e - s - 1)).FirstOrDefault(j => t[j].Depth == t[s].Depth && t[j].Is("PRIMARY", "UNIQUE", "FOREIGN")
                    && t.Skip(j + 1).Take(e - j - 1).Any(k => k.Text == "(") && t.Skip(j + 1).TakeWhile(k => k.Text != "(").All(k => k.Is("KEY", "CLUSTERED", "NONCLUSTERED")));
                if (x > s && !t[s].Is("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN")) { if (t[x - 2].Is("CONSTRAINT")) x -= 2; items.Add(new[] { s, x }); items.Add(new[] { x, e }); }
                else items.Add(it);
            }
            foreach (var it in items)
            {
                int s = it[0], e = it[1]; if (s >= e) continue;
                if (t[s].Is("CONSTRAINT")) s += 2;
                if (t[s].Is("PRIMARY", "UNIQUE"))
                {
                    if (existing.Count > 0) continue;
                    int p = s; while (p < e && t[p].Text != "(") p++;
                    var cols = Lexer.SplitCommas(t, p + 1, Lexer.Close(t, p)).Select(c => "\"" + t[c[0]].Name + "\"");
                    defs.Add((t[s].Is("PRIMARY") ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols) + ")");
                    continue;
                }
                if (t[s].Is("FOREIGN", "CHECK", "INDEX", "DEFAULT")) continue;
                bool ident; string def = ColumnDef(sql, t, s, e, ses, existing.Count > 0, out ident);
                if (def == null) continue;
                if (ident) idents.Add(t[s].Name);
                if (existing.Count == 0 || !existing.Contains(t[s].Name)) types[t[s].Name] = t[s + 1].Name;
                if (existing.Count == 0) defs.Add(def);
                else if (!existing.Contains(t[s].Name)) Exec(cn, "ALTER TABLE " + prefix + "\"" + table + "\" ADD COLUMN " + def);
            }
            if (existing.Count == 0) Exec(cn, "CREATE TABLE " + prefix + "\"" + table + "\" (" + string.Join(", ", defs) + ")");
            foreach (var c in idents) Identity(cn, prefix, table, c);
            foreach (var c in types) DateCheck(cn, prefix, table, c.Key, c.Value);
        }

        public static void AlterTable(SqliteConnection cn, string sql, List<Tok> t, Session ses)
        {
            string prefix, table; int j = Name(sql, t, 2, ses, out prefix, out table);
            if (j < t.Count && t[j].Is("WITH")) j += 2;
            if (j >= t.Count || !t[j].Is("ADD")) { Log.Write("accepted without effect: " + sql); return; }
            var existing = Columns(cn, prefix, table);
            if (existing.Count == 0) throw new SqlError("Cannot find the object \"" + table + "\"", 4902);
            foreach (var it in Lexer.SplitCommas(t, j + 1, t.Count))
            {
                int s = it[0];
                if (s >= it[1] || t[s].Is("CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK", "DEFAULT", "INDEX")) { Log.Write("accepted without effect: " + Lexer.Text(sql, t, s, it[1])); continue; }
                bool ident; string def = ColumnDef(sql, t, s, it[1], ses, true, out ident);
                // A column that already exists is skipped silently, unlike SQL Server, which
                // raises an error for a duplicate column name.
                if (def == null || existing.Contains(t[s].Name)) continue;
                Exec(cn, "ALTER TABLE " + prefix + "\"" + table + "\" ADD COLUMN " + def);
                DateCheck(cn, prefix, table, t[s].Name, t[s + 1].Name);
                if (ident) { Identity(cn, prefix, table, t[s].Name); Exec(cn, "UPDATE " + prefix + "\"" + table + "\" SET \"" + t[s].Name + "\" = rowid"); }
            }
        }
    }
}
