// Stand-in for SQL Server: rewrites T-SQL spellings into the ones SQLite reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public static class Rewrite
    {
        /// <summary>
        /// NEWID and NEWSEQUENTIALID both give this text of sixteen random bytes in lowercase hex.
        /// In SQL Server, NEWSEQUENTIALID values increase, and a uniqueidentifier turned into text
        /// is uppercase.
        /// </summary>
        public const string NewId = "(lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6))))";
        const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        /// <summary>
        /// Only tables, views and procedures appear, each under schema dbo. SQL Server's catalog
        /// views also list constraints, functions, triggers and other kinds of object.
        /// </summary>
        const string Objects = "(SELECT name COLLATE NOCASE AS name, rowid AS id, rowid AS object_id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, 'dbo' AS TABLE_SCHEMA FROM sqlite_master WHERE type IN ('table','view') UNION ALL SELECT name, 1000000+rowid, 1000000+rowid, 'P', 'P', 'dbo' FROM __procs)";
        /// <summary>
        /// The constraint and foreign-key views map to this, so they give no rows even where a
        /// SQLite table declares such keys.
        /// </summary>
        const string NoRows = "(SELECT NULL AS name, NULL AS object_id, NULL AS parent_object_id, NULL AS parent_column_id, NULL AS referenced_object_id, NULL AS definition, NULL AS type WHERE 0)";
        /// <summary>
        /// DATA_TYPE is the type SQLite recorded from the column's declaration, not a SQL Server
        /// type name, and column_id is SQLite's zero-based cid plus one.
        /// </summary>
        const string Cols = "(SELECT p.name COLLATE NOCASE AS name, p.cid + 1 AS column_id, p.name COLLATE NOCASE AS COLUMN_NAME, m.name COLLATE NOCASE AS TABLE_NAME, m.rowid AS object_id, m.rowid AS id, p.type AS DATA_TYPE, 'dbo' AS TABLE_SCHEMA FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table','view'))";
        static readonly Dictionary<string, string> SysViews = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "sys.objects", Objects }, { "sysobjects", Objects }, { "sys.all_objects", Objects }, { "sys.sysobjects", Objects },
            { "sys.tables", "(SELECT * FROM " + Objects + " WHERE type = 'U')" }, { "INFORMATION_SCHEMA.TABLES", "(SELECT name AS TABLE_NAME, 'dbo' AS TABLE_SCHEMA, 'BASE TABLE' AS TABLE_TYPE FROM " + Objects + " WHERE type = 'U')" },
            { "sys.views", "(SELECT * FROM " + Objects + " WHERE type = 'V')" }, { "sys.procedures", "(SELECT * FROM " + Objects + " WHERE type = 'P')" },
            { "sys.default_constraints", NoRows }, { "sys.check_constraints", NoRows }, { "sys.foreign_keys", NoRows }, { "sys.key_constraints", NoRows },
            { "sys.columns", Cols }, { "syscolumns", Cols }, { "sys.all_columns", Cols }, { "INFORMATION_SCHEMA.COLUMNS", Cols },
            { "sys.indexes", "(SELECT i.name COLLATE NOCASE AS name, t.rowid AS object_id FROM sqlite_master i JOIN sqlite_master t ON t.name = i.tbl_name AND t.type = 'table' WHERE i.type = 'index')" },
        };

        /// <summary>A name without brackets, schema or catalog: [db].[dbo].[T] gives T.</summary>
        public static string BareName(string s)
        {
            var parts = s.Split('.'); string last = parts[parts.Length - 1].Trim();
            return last.Trim('[', ']', '"');
        }

        static string Lit(string s) { return "'" + s.Replace("'", "''") + "'"; }
        static string Unquote(Tok t) { string s = t.Text; if (s[0] != '\'') s = s.Substring(1); return s.Substring(1, s.Length - 2).Replace("''", "'"); }

        /// <summary>Rewrites one statement for SQLite. Catalog names reach other files through attach.</summary>
        public static string Run(string sql, Session ses)
        {
            if (sql.IndexOf("APPLY", StringComparison.OrdinalIgnoreCase) >= 0) sql = Apply(sql);
            if (sql.IndexOf("XML", StringComparison.OrdinalIgnoreCase) >= 0) sql = XmlPath(sql);
            if (sql.IndexOf("JOIN", StringComparison.OrdinalIgnoreCase) >= 0) sql = NestJoins(sql);
            if (sql.IndexOf("ORDER", StringComparison.OrdinalIgnoreCase) >= 0) sql = OrderNames(sql);
            if (sql.TrimStart().StartsWith("UPDATE", StringComparison.OrdinalIgnoreCase) || sql.TrimStart().StartsWith("DELETE", StringComparison.OrdinalIgnoreCase)) sql = JoinedWrite(sql);
            var t = Lexer.Lex(sql); var o = new StringBuilder(); var insertAt = new Dictionary<int, string>(); string returning = null;
            string first = t.Count > 0 ? t[0].Upper : "";
            for (int i = 0; i < t.Count; i++)
            {
                if (insertAt.ContainsKey(i)) o.Append(insertAt[i]);
                var k = t[i]; string u = k.Upper; Tok nx = i + 1 < t.Count ? t[i + 1] : null;
                bool call = nx != null && nx.Text == "(";
                if (k.Kind == 's') { o.Append(k.Text[0] == '\'' ? k.Text : k.Text.Substring(1)).Append(' '); continue; }
                if (k.Kind == 'n') { o.Append(u.StartsWith("0X") ? "X'" + k.Text.Substring(2) + "'" : Compared(t, i) ? "CAST(" + k.Text + " AS NUMERIC)" : k.Text).Append(' '); continue; }
                if (k.Kind == 'v')
                {
                    // @@ERROR and @@SPID are always 0 and @@VERSION is a fixed text. SQL Server
                    // gives the last error number, the session id and its build description.
                    string r = u == "@@ROWCOUNT" ? "changes()" : u == "@@IDENTITY" ? "last_insert_rowid()" : u == "@@TRANCOUNT" ? ses.TranCount.ToString()
                        : u == "@@ERROR" || u == "@@SPID" ? "0" : u == "@@VERSION" ? "'Microsoft SQL Server stand-in'"
                        : i > 0 && t[i - 1].Is("FROM", "JOIN", "INTO", "UPDATE", "DELETE", "TABLE") ? "\"" + k.Text + "\"" : k.Text;
                    o.Append(r).Append(' '); continue;
                }
                if (k.Kind == 'p')
                {
                    if (k.Text == "+" && StrChain(t, i)) o.Append("|| ");
                    else if (k.Text == "(" && nx != null && nx.Is("NOLOCK")) i = Lexer.Close(t, i);
                    else if (k.Text == "(" && nx != null && nx.Is("VALUES") && Lexer.Close(t, i) + 2 < t.Count && t.Skip(Lexer.Close(t, i) + 1).SkipWhile(x => x.Is("AS")).Skip(1).FirstOrDefault()?.Text == "(")
                    {   // (VALUES ...) AS T(a, b): named columns of the rows
                        int c = Lexer.Close(t, i), al = t[c + 1].Is("AS") ? c + 2 : c + 1, cl = Lexer.Close(t, al + 1);
                        var names = Lexer.SplitCommas(t, al + 2, cl).Select((x, n) => "column" + (n + 1) + " AS \"" + t[x[0]].Name + "\"");
                        o.Append("(SELECT " + string.Join(", ", names) + " FROM (" + Run(Lexer.Text(sql, t, i + 1, c), ses) + ")) AS \"" + t[al].Name + "\" "); i = cl;
                    }
                    else o.Append(k.Text).Append(' ');
                    continue;
                }
                // words
                if (nx != null && nx.Text == "." && i + 2 < t.Count && !(k.Is("DBO", "SYS", "INFORMATION_SCHEMA")))
                {
                    int j = i + 2; bool cat = false;
                    if (t[j].Text == ".") { cat = true; j++; }
                    else if (t[j].Is("DBO") && j + 1 < t.Count && t[j + 1].Text == ".") { cat = true; j += 2; }
                    if (cat)
                    {
                        string c = k.Name;
                        if (!c.Equals(ses.Database, StringComparison.OrdinalIgnoreCase)) { ses.Attach(c); o.Append('"').Append(c).Append("\"."); }
                        i = j - 1; continue;
                    }
                }
                if (k.Is("DBO") && nx != null && nx.Text == ".") { i++; continue; }
                string two = nx != null && nx.Text == "." && i + 2 < t.Count ? k.Name + "." + t[i + 2].Name : null;
                if (two != null && SysViews.ContainsKey(two)) { o.Append(SysViews[two]).Append(Alias(t, i + 3, t[i + 2].Name)); i += 2; continue; }
                int pv = i - 1; while (pv > 0 && (t[pv].Text == "." || t[pv].Is("DBO"))) pv--;
                if (SysViews.ContainsKey(k.Name) && pv >= 0 && t[pv].Is("FROM", "JOIN")) { o.Append(SysViews[k.Name]).Append(Alias(t, i + 1, k.Name)); continue; }
                if (u == "TOP" && i > 0 && t[i - 1].Is("SELECT", "DISTINCT"))
                {
                    int j = i + 1; string lim;
                    if (t[j].Text == "(") { int c = Lexer.Close(t, j); lim = Run(Lexer.Text(sql, t, j, c + 1), ses); j = c + 1; }
                    else { lim = t[j].Text; j++; }
                    bool pct = j < t.Count && t[j].Is("PERCENT"); if (pct) j++;
                    if (j + 1 < t.Count && t[j].Is("WITH") && t[j + 1].Is("TIES")) j += 2;
                    if (!pct)
                    {
                        int e = j; while (e < t.Count && !(t[e].Text == ")" && t[e].Depth < k.Depth) && !(t[e].Text == ";" && t[e].Depth == k.Depth)) e++;
                        insertAt[e] = (insertAt.ContainsKey(e) ? insertAt[e] : "") + " LIMIT " + lim + " ";
                    }
                    i = j - 1; continue;
                }
                if (u == "WITH" && call && i + 2 < t.Count && t[i + 2].Is("NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "NOWAIT", "TABLOCK", "TABLOCKX", "READUNCOMMITTED", "INDEX"))
                { i = Lexer.Close(t, i + 1); continue; }
                if (k.Is(Decimals) && t[i - 1].Is("AS"))
                {
                    int op = i; while (op > 0 && !(t[op].Text == "(" && t[op].Depth == k.Depth - 1)) op--;
                    // A cast to DECIMAL, NUMERIC, MONEY or SMALLMONEY becomes REAL and drops
                    // precision and scale. Values are then floating point rather than exact, so
                    // 0.1 + 0.2 is not exactly 0.3.
                    if (op > 0 && t[op - 1].Is("CAST", "TRY_CAST")) { o.Append("REAL "); if (call) i = Lexer.Close(t, i + 1); continue; }
                }
                // Collation names become NOCASE for _CI names and BINARY for _CS or BIN names. Any
                // other collation name is dropped, where SQL Server would apply it.
                if (u == "COLLATE" && nx != null) { o.Append(nx.Upper.Contains("_CI") ? "COLLATE NOCASE " : nx.Upper.Contains("_CS") || nx.Upper.Contains("BIN") ? "COLLATE BINARY " : ""); i++; continue; }
                if (u == "INSERT" && nx != null && !nx.Is("INTO")) { o.Append("INSERT INTO "); continue; }
                if (u == "DELETE" && nx != null && !nx.Is("FROM")) { o.Append("DELETE FROM "); continue; }
                if (u == "OUTPUT" && (first == "INSERT" || first == "UPDATE" || first == "DELETE"))
                {
                    int j = i + 1; var r = new StringBuilder();
                    while (j < t.Count && !(t[j].Depth == k.Depth && t[j].Is("VALUES", "SELECT", "WHERE", "FROM", "DEFAULT")))
                    {
                        if (t[j].Is("INSERTED", "DELETED") && j + 1 < t.Count && t[j + 1].Text == ".") { j += 2; continue; }
                        r.Append(t[j].Text).Append(' '); j++;
                    }
                    returning = " RETURNING " + r; i = j - 1; continue;
                }
                if (call)
                {
                    int c = Lexer.Close(t, i + 1); var args = Lexer.SplitCommas(t, i + 2, c);
                    Func<int, string> Arg = n => n < args.Count ? Run(Lexer.Text(sql, t, args[n][0], args[n][1]), ses) : "";
                    Func<int, string> Literal = n => n < args.Count && t[args[n][0]].Kind == 's' ? Unquote(t[args[n][0]]) : null;
                    string r = null;
                    switch (u)
                    {
                        case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": r = Now; break;
                        case "GETUTCDATE": case "SYSUTCDATETIME": r = "strftime('%Y-%m-%d %H:%M:%f','now')"; break;
                        case "NEWID": case "NEWSEQUENTIALID": r = NewId; break;
                        // IDENT_CURRENT's table argument is ignored: both functions give the
                        // connection's last inserted rowid. SQL Server's IDENT_CURRENT gives that
                        // table's last identity from any session.
                        case "SCOPE_IDENTITY": case "IDENT_CURRENT": r = "last_insert_rowid()"; break;
                        case "DB_NAME": r = Lit(ses.Database); break;
                        // Each of these gives 'dbo', while SQL Server gives the user, the login,
                        // the client host or the application name.
                        case "USER_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "HOST_NAME": case "APP_NAME": r = "'dbo'"; break;
                        case "CHARINDEX": r = "instr(" + Arg(1) + "," + Arg(0) + ")"; break;
                        // A third, style argument is ignored, so CONVERT(varchar, d, 103) gives
                        // the same text as without it, not SQL Server's dd/mm/yyyy form.
                        case "CONVERT": case "TRY_CONVERT": r = "CAST(" + Arg(1) + " AS " + (t[args[0][0]].Is(Decimals) ? "REAL" : Lexer.Text(sql, t, args[0][0], args[0][1])) + ")"; break;
                        case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME": r = Date(u, Part(Lexer.Text(sql, t, args[0][0], args[0][1])), Arg(1), Arg(2)); break;
                        case "CONCAT": r = "(" + string.Join(" || ", args.Select((x, n) => "IFNULL(" + Arg(n) + ",'')")) + ")"; break;
                        case "REPLICATE": r = "replace(hex(zeroblob(" + Arg(1) + ")),'00'," + Arg(0) + ")"; break;
                        case "LEFT": r = "substr(" + Arg(0) + ",1," + Arg(1) + ")"; break;
                        case "RIGHT": r = "substr(" + Arg(0) + ",-(" + Arg(1) + "))"; break;
                        case "YEAR": r = "CAST(strftime('%Y'," + Arg(0) + ") AS INTEGER)"; break;
                        case "MONTH": r = "CAST(strftime('%m'," + Arg(0) + ") AS INTEGER)"; break;
                        case "DAY": r = "CAST(strftime('%d'," + Arg(0) + ") AS INTEGER)"; break;
                        case "OBJECT_ID":
                            r = Literal(0) == null ? "NULL" : BareName(Literal(0)).StartsWith("#") ? "(SELECT rowid FROM sqlite_temp_master WHERE name = " + Lit(BareName(Literal(0))) + ")"
                                : "(SELECT id FROM " + Objects + " WHERE name = " + Lit(BareName(Literal(0))) + " COLLATE NOCASE)"; break;
                        case "OBJECTPROPERTY":
                            string prop = (Literal(1) ?? "").ToLowerInvariant();
                            // Only IsProcedure and properties whose name contains 'table' are
                            // worked out. Any other property gives 1, where SQL Server gives the
                            // object's real value or NULL.
                            r = prop == "isprocedure" ? "((" + Arg(0) + ") >= 1000000)" : prop.Contains("table") ? "((" + Arg(0) + ") < 1000000)" : "1"; break;
                        case "COL_LENGTH":
                            // Gives 1 when the column exists and NULL otherwise, whereas SQL
                            // Server's COL_LENGTH gives the column's defined length in bytes.
                            r = "(SELECT 1 FROM pragma_table_info(" + Lit(BareName(Literal(0) ?? "")) + ") WHERE name = " + Lit(Literal(1) ?? "") + " COLLATE NOCASE)"; break;
                    }
                    if (r != null) { o.Append(r).Append(' '); i = c; continue; }
                    // LEN becomes length, which, unlike LEN, counts trailing spaces ('a  ' gives
                    // 3, not 1). DATALENGTH also becomes length and counts characters where SQL
                    // Server counts bytes, two per nvarchar character.
                    string ren = u == "ISNULL" ? "IFNULL" : u == "LEN" ? "length" : u == "SUBSTRING" ? "substr" : u == "CEILING" ? "ceil" : u == "DATALENGTH" ? "length" : null;
                    if (ren != null) { o.Append(ren).Append(' '); continue; }
                    if (ses.IsFunction(k.Name)) { o.Append("__udf('" + k.Name + "'" + (t[i + 2].Text == ")" ? " " : ", ")); i++; continue; }
                }
                if (u == "CURRENT_TIMESTAMP") { o.Append(Now).Append(' '); continue; }
                o.Append(k.Kind == 'w' && (k.Text[0] == '[' || k.Text[0] == '#') ? "\"" + k.Name + "\"" : k.Text).Append(' ');
            }
            if (insertAt.ContainsKey(t.Count)) o.Append(insertAt[t.Count]);
            if (returning != null) { string s = o.ToString().TrimEnd(' ', ';'); return s + returning; }
            return o.ToString();
        }

        /// <summary>OUTER/CROSS APPLY (SELECT ...) AS A: each reference to a column of A (A.c, or c alone at the applying query's
        /// own level) becomes a correlated scalar subquery of that column (its first row, as TOP 1 or an aggregate gives);
        /// CROSS APPLY keeps the rows for which the subquery has a row.</summary>
        static string Apply(string sql)
        {
            while (true)
            {
                var t = Lexer.Lex(sql);
                int i = t.FindIndex(x => x.Is("OUTER", "CROSS")), n = t.Count;
                while (i >= 0 && !(i + 3 < n && t[i + 1].Is("APPLY") && t[i + 2].Text == "(" && t[i + 3].Is("SELECT"))) i = t.FindIndex(i + 1, x => x.Is("OUTER", "CROSS"));
                if (i < 0) return sql;
                int d = t[i].Depth, open = i + 2, close = Lexer.Close(t, open), al = close + 1 < n && t[close + 1].Is("AS") ? close + 2 : close + 1;
                string alias = al < n && t[al].Kind == 'w' && !t[al].Is("WHERE", "INNER", "LEFT", "RIGHT", "JOIN", "CROSS", "OUTER", "ORDER", "GROUP") ? t[al].Name : "";
                int after = alias == "" ? close + 1 : al + 1, li = open + 2;
                while (t[li].Is("DISTINCT", "ALL")) li++;
                if (t[li].Is("TOP")) { li = t[li + 1].Text == "(" ? Lexer.Close(t, li + 1) + 1 : li + 2; if (t[li].Is("PERCENT")) li++; }
                int from = li; while (from < close && !(t[from].Depth == d + 1 && t[from].Is("FROM"))) from++;
                string head = Lexer.Text(sql, t, open + 1, li) + " ";
                var cols = new List<KeyValuePair<string, string>>();
                foreach (var p in Lexer.SplitCommas(t, li, from))
                {
                    int a = p[0], b = p[1]; if (a >= b) continue; var last = t[b - 1];
                    if (b - a > 2 && t[a + 1].Text == "=" && t[a].Kind == 'w') cols.Add(new KeyValuePair<string, string>(t[a].Name, Lexer.Text(sql, t, a + 2, b)));
                    else if (b - a > 2 && t[b - 2].Is("AS")) cols.Add(new KeyValuePair<string, string>(last.Kind == 's' ? Unquote(last) : last.Name, Lexer.Text(sql, t, a, b - 2)));
                    else if (b - a > 1 && last.Kind == 'w' && !last.Is("END") && t[b - 2].Text != ".") cols.Add(new KeyValuePair<string, string>(last.Name, Lexer.Text(sql, t, a, b - 1)));
                    else if (last.Kind == 'w') cols.Add(new KeyValuePair<string, string>(last.Name, Lexer.Text(sql, t, a, b)));
                }
                // the subquery's ORDER BY may name its own aliases: each gets its expression
                int ob = t.FindIndex(from, x => x.Depth == d + 1 && x.Is("ORDER")); if (ob < 0 || ob > close) ob = close;
                var tl = new StringBuilder(" " + Lexer.Text(sql, t, from, ob));
                for (int j = ob; j < close; j++)
                {
                    string ex = t[j].Kind == 'w' && t[j].Depth == d + 1 && t[j - 1].Text != "." && t[j + 1].Text != "." ? cols.Where(x => x.Key.Equals(t[j].Name, StringComparison.OrdinalIgnoreCase)).Select(x => "(" + x.Value + ")").FirstOrDefault() : null;
                    tl.Append(' ').Append(ex ?? t[j].Text);
                }
                string tail = tl.ToString();
                Func<string, string> sub = c => "(" + head + cols.Where(x => x.Key.Equals(c, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).DefaultIfEmpty("[" + c + "]").First() + tail + ")";
                // the applying query: from its SELECT to the end of its level or a UNION at that level
                int qs = i; while (qs > 0 && t[qs - 1].Depth >= d && !(t[qs].Depth == d && t[qs].Is("SELECT"))) qs--;
                int qe = after; while (qe < n && t[qe].Depth >= d && !(t[qe].Depth == d && t[qe].Is("UNION", "EXCEPT", "INTERSECT"))) qe++;
                var edits = new List<Tuple<int, int, string>>();
                int skipTo = -1, selEnd = t.FindIndex(qs, x => x.Depth == d && x.Is("FROM"));
                for (int j = qs; j < qe; j++)
                {
                    if (j == i) { j = after - 1; continue; }
                    var k = t[j]; if (k.Text == "(" && j + 1 < n && t[j + 1].Is("SELECT") && skipTo < j) skipTo = Lexer.Close(t, j);
                    if (k.Text == "*" && k.Depth == d && j < selEnd && t[j - 1].Text != "." && j + 1 < n && (t[j + 1].Text == "," || t[j + 1].Is("FROM")))
                        edits.Add(Tuple.Create(k.End, k.End, string.Concat(cols.Select(x => ", " + sub(x.Key) + " AS [" + x.Key + "]"))));
                    if (k.Kind != 'w') continue;
                    bool q = alias != "" && k.Name.Equals(alias, StringComparison.OrdinalIgnoreCase) && j + 2 < n && t[j + 1].Text == "." && (j == 0 || t[j - 1].Text != ".");
                    bool bare = !q && j > skipTo && cols.Any(x => x.Key.Equals(k.Name, StringComparison.OrdinalIgnoreCase)) && t[j - 1].Text != "." && !t[j - 1].Is("AS")
                        && !(j + 1 < n && (t[j + 1].Text == "." || t[j + 1].Text == "("))
                        && !(t[0].Is("UPDATE") && k.Depth == 0 && j < selEnd && t[j + 1].Text == "=" && (t[j - 1].Is("SET") || t[j - 1].Text == ",")); // an UPDATE's SET column
                    if (!q && !bare) continue;
                    int e = q ? j + 2 : j; string c = t[e].Name;
                    bool item = k.Depth == d && j < selEnd && (t[j - 1].Text == "," || t[j - 1].Is("SELECT", "DISTINCT")) && (e + 1 >= n || t[e + 1].Text == "," || t[e + 1].Is("FROM"));
                    string r = c == "*" ? string.Join(", ", cols.Select(x => sub(x.Key) + " AS [" + x.Key + "]")) : sub(c) + (item ? " AS [" + c + "]" : "");
                    edits.Add(Tuple.Create(k.Pos, t[e].End, r)); j = e;
                }
                edits.Add(Tuple.Create(t[i].Pos, t[after - 1].End, t[i].Is("OUTER") ? " " : " INNER JOIN (SELECT 1 AS __apply) AS [" + alias + "] ON EXISTS " + Lexer.Text(sql, t, open, close + 1) + " "));
                foreach (var ed in edits.OrderByDescending(x => x.Item1)) sql = sql.Substring(0, ed.Item1) + ed.Item3 + sql.Substring(ed.Item2);
            }
        }

        /// <summary>(SELECT a [AS [text()]] FROM ... [ORDER BY ...] FOR XML PATH('')[, TYPE])[.value(...)] joins the rows' values into one
        /// string (space-separated for AS 'data()'), in the subquery's order, without XML escaping.</summary>
        static string XmlPath(string sql)
        {
            while (true)
            {
                var t = Lexer.Lex(sql); int n = t.Count;
                int i = t.FindIndex(x => x.Is("FOR"));
                while (i >= 0 && !(i + 5 < n && t[i + 1].Is("XML") && t[i + 2].Is("PATH") && t[i + 3].Text == "(" && t[i + 4].Kind == 's' && Unquote(t[i + 4]) == "" && t[i].Depth > 0)) i = t.FindIndex(i + 1, x => x.Is("FOR"));
                if (i < 0) return sql;
                int d = t[i].Depth, s = i, e = i; while (t[s - 1].Depth >= d) s--; while (e < n && t[e].Depth >= d) e++;
                int li = s + 1; while (t[li].Is("DISTINCT", "ALL")) li++;
                if (t[li].Is("TOP")) li = t[li + 1].Text == "(" ? Lexer.Close(t, li + 1) + 1 : li + 2;
                int from = li; while (from < i && !(t[from].Depth == d && t[from].Is("FROM"))) from++;
                string sep = ""; var exprs = new List<string>();
                foreach (var p in Lexer.SplitCommas(t, li, from))
                {
                    int b = p[1]; if (b - p[0] > 2 && t[b - 2].Is("AS")) { if (t[b - 1].Kind == 's' && Unquote(t[b - 1]) == "data()") sep = " "; b -= 2; }
                    exprs.Add("(" + Lexer.Text(sql, t, p[0], b) + ")");
                }
                bool val = e + 3 < n && t[e + 1].Text == "." && t[e + 2].Is("VALUE") && t[e + 3].Text == "(";
                int end = val ? Lexer.Close(t, e + 3) : e - 1;
                string r = "SELECT group_concat(x__, " + Lit(sep) + ") FROM (" + Lexer.Text(sql, t, s, li) + " " + string.Join(" || ", exprs) + " AS x__ " + Lexer.Text(sql, t, from, i) + ")" + (val ? ")" : "");
                sql = sql.Substring(0, t[s].Pos) + r + sql.Substring(t[end].End);
            }
        }

        static readonly string[] Decimals = { "DECIMAL", "NUMERIC", "MONEY", "SMALLMONEY" };
        static readonly string[] Ends = { "ON", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "WHERE", "GROUP", "ORDER", "UNION", "HAVING", "OPTION" };

        /// <summary>A JOIN B JOIN C ON c1 ON c2 (a join whose right side is itself a join) becomes A JOIN (B JOIN C ON c1) ON c2.</summary>
        static string NestJoins(string sql)
        {
            for (int from = 0; ; )
            {
                var t = Lexer.Lex(sql); int n = t.Count, p = t.FindIndex(from, x => x.Is("JOIN"));
                if (p < 0) return sql;
                from = p + 1; int d = t[p].Depth, r = p + 1; if (r >= n || t[p - 1].Is("CROSS")) continue;
                if (t[r].Text == "(") r = Lexer.Close(t, r) + 1; else { r++; while (r + 1 < n && t[r].Text == ".") r += 2; }
                if (r + 1 < n && t[r].Is("WITH") && t[r + 1].Text == "(") r = Lexer.Close(t, r + 1) + 1;
                if (r < n && t[r].Is("AS")) r++;
                if (r < n && t[r].Kind == 'w' && !t[r].Is(Ends)) r++;
                if (r >= n || t[r].Depth != d || !t[r].Is("INNER", "LEFT", "RIGHT", "FULL", "JOIN")) continue;
                int q = r, pending = 1;
                for (; q < n && t[q].Depth >= d; q++)
                {
                    if (t[q].Depth != d) continue;
                    if (t[q].Is("JOIN") && !t[q - 1].Is("CROSS")) pending++;
                    else if ((t[q].Is("ON") && --pending == 0) || t[q].Is("WHERE", "GROUP", "ORDER", "UNION")) break;
                }
                if (q >= n || !t[q].Is("ON")) continue;
                sql = sql.Substring(0, t[p + 1].Pos) + "(" + sql.Substring(t[p + 1].Pos, t[q].Pos - t[p + 1].Pos) + ") " + sql.Substring(t[q].Pos);
            }
        }

        /// <summary>ORDER BY c, where c is the output name of a select-list item X.c, orders by that item (SQLite would find c ambiguous).</summary>
        static string OrderNames(string sql)
        {
            var t = Lexer.Lex(sql); int n = t.Count, ob = t.FindLastIndex(x => x.Depth == 0 && x.Is("ORDER"));
            if (ob < 0 || !t[0].Is("SELECT") || ob + 1 >= n || !t[ob + 1].Is("BY")) return sql;
            int li = 1; while (li < n && t[li].Is("DISTINCT", "ALL")) li++;
            if (li < n && t[li].Is("TOP")) li = t[li + 1].Text == "(" ? Lexer.Close(t, li + 1) + 1 : li + 2;
            int fr = t.FindIndex(li, x => x.Depth == 0 && x.Is("FROM")); if (fr < 0) return sql;
            var items = Lexer.SplitCommas(t, li, fr); var edits = new List<int[]>();
            foreach (var o in Lexer.SplitCommas(t, ob + 2, n))
            {
                if (t[o[0]].Kind != 'w' || !(o[0] + 1 == o[1] || t[o[0] + 1].Is("ASC", "DESC"))) continue;
                var hit = items.Where(x => x[1] - x[0] >= 3 && t[x[1] - 2].Text == "." && t[x[1] - 1].Name.Equals(t[o[0]].Name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (hit.Count == 1) edits.Add(new[] { t[hit[0][1] - 1].End, o[0] });
            }
            foreach (var e in edits.OrderByDescending(x => x[0])) sql = sql.Substring(0, e[0]) + " AS [" + t[e[1]].Name + "]" + sql.Substring(e[0]);
            return sql;
        }

        static readonly string[] Joins = { "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "WHERE", "ON", "WITH", "OPTION", "ORDER", "GROUP" };

        /// <summary>UPDATE T SET ... FROM T [AS a] JOIN X ON c ... WHERE w becomes UPDATE T AS a SET ... FROM X ... WHERE c AND w;
        /// DELETE [FROM] a FROM T a JOIN ... WHERE w becomes DELETE FROM T WHERE rowid IN (SELECT a.rowid FROM T a JOIN ... WHERE w).</summary>
        static string JoinedWrite(string sql)
        {
            var t = Lexer.Lex(sql); int n = t.Count, tg = t[0].Is("DELETE") && t[1].Is("FROM") ? 2 : 1, te = tg;
            while (te + 1 < n && t[te + 1].Text == ".") te += 2;
            string target = t[te].Name;
            int from = t.FindIndex(te + 1, x => x.Depth == 0 && x.Is("FROM")), w = from < 0 ? -1 : t.FindIndex(from, x => x.Depth == 0 && x.Is("WHERE"));
            if (from < 0) return sql; if (w < 0) w = n;
            // SQLite's SET names bare columns: UPDATE a SET a.Col = ... loses the target's qualifier
            string bare = sql;
            for (int s = from - 2; t[0].Is("UPDATE") && s > te + 1; s--)
                if (t[s].Text == "." && t[s].Depth == 0 && t[s - 1].Name.Equals(target, StringComparison.OrdinalIgnoreCase) && (t[s - 2].Is("SET") || t[s - 2].Text == ","))
                    bare = bare.Remove(t[s - 1].Pos, t[s].End - t[s - 1].Pos);
            if (bare != sql) return JoinedWrite(bare);
            // the FROM item that is the target: T, or T [AS] target
            int a = from + 1, ae = a; while (ae + 1 < w && t[ae + 1].Text == ".") ae += 2;
            int al = ae + 1 < w && t[ae + 1].Is("AS") ? ae + 2 : ae + 1;
            bool aliased = al < w && t[al].Kind == 'w' && !t[al].Is(Joins);
            string table = Lexer.Text(sql, t, a, ae + 1), where = w < n ? Lexer.Text(sql, t, w + 1, n) : null;
            if (t[0].Is("DELETE"))
            {
                for (int j = from + 1; j < w; j++)
                    if (t[j].Depth == 0 && t[j].Kind == 'w' && t[j].Name.Equals(target, StringComparison.OrdinalIgnoreCase) && t[j + 1].Text != "." && t[j - 1].Kind == 'w' && !t[j - 1].Is(Joins) && !t[j - 1].Is("FROM"))
                    { int b = t[j - 1].Is("AS") ? j - 2 : j - 1, c = b; while (c > 1 && t[c - 1].Text == ".") c -= 2; table = Lexer.Text(sql, t, c, b + 1); }
                if (!aliased && !table.EndsWith(target, StringComparison.OrdinalIgnoreCase)) table = Lexer.Text(sql, t, tg, te + 1);
                return "DELETE FROM " + table + " WHERE rowid IN (SELECT " + (target.Contains(" ") ? "[" + target + "]" : target) + ".rowid " + sql.Substring(t[from].Pos) + ")";
            }
            if (!(aliased && t[al].Name.Equals(target, StringComparison.OrdinalIgnoreCase)) && !t[ae].Name.Equals(target, StringComparison.OrdinalIgnoreCase)) return TargetJoined(sql, t, te, from, w, target, where);
            int next = aliased ? al + 1 : ae + 1;
            if (next < w && t[next].Is("WITH") && next + 1 < w && t[next + 1].Text == "(") next = Lexer.Close(t, next + 1) + 1;
            string head = "UPDATE " + table + (aliased ? " AS " + t[al].Text : "") + " " + Lexer.Text(sql, t, te + 1, from), rest = "", cond = null;
            if (next < w && t[next].Text == ",") rest = " FROM " + Lexer.Text(sql, t, next + 1, w);
            else if (next < w)
            {
                int j = t.FindIndex(next, x => x.Is("JOIN")) + 1, on = t.FindIndex(j, x => x.Depth == 0 && x.Is("ON"));
                if (on < 0 || on > w) on = w;
                int k = on + 1; while (k < w && !(t[k].Depth == 0 && t[k].Is(Joins))) k++;
                rest = " FROM " + Lexer.Text(sql, t, j, on) + " " + Lexer.Text(sql, t, k, w); if (on < w) cond = Lexer.Text(sql, t, on + 1, k);
            }
            where = cond == null ? where : where == null ? cond : "(" + cond + ") AND (" + where + ")";
            return head + rest + (where == null ? "" : " WHERE " + where);
        }

        /// <summary>UPDATE T SET ... FROM X [INNER] JOIN T [AS] a ON c ... WHERE w (the target joined after another item) becomes
        /// UPDATE T AS a SET ... FROM X ... WHERE c AND w; otherwise the statement is kept.</summary>
        static string TargetJoined(string sql, List<Tok> t, int te, int from, int w, string target, string where)
        {
            for (int j = from + 2; j < w; j++)
            {
                if (t[j].Depth != 0 || t[j].Kind != 'w' || !t[j - 1].Is("JOIN") || t[j - 2].Is("LEFT", "RIGHT", "FULL", "CROSS", "OUTER")) continue;
                int je = j; while (je + 1 < w && t[je + 1].Text == ".") je += 2;
                if (!t[je].Name.Equals(target, StringComparison.OrdinalIgnoreCase)) continue;
                int ja = je + 1 < w && t[je + 1].Is("AS") ? je + 2 : je + 1, on = ja < w && !t[ja].Is(Joins) ? ja + 1 : je + 1;
                if (on >= w || !t[on].Is("ON")) return sql;
                int k = on + 1; while (k < w && !(t[k].Depth == 0 && t[k].Is(Joins))) k++;
                string cond = Lexer.Text(sql, t, on + 1, k);
                return "UPDATE " + Lexer.Text(sql, t, j, je + 1) + (on > ja ? " AS " + t[ja].Text : "") + " " + Lexer.Text(sql, t, te + 1, from)
                    + " FROM " + Lexer.Text(sql, t, from + 1, t[j - 2].Is("INNER") ? j - 2 : j - 1) + " " + Lexer.Text(sql, t, k, w)
                    + " WHERE " + (where == null ? cond : "(" + cond + ") AND (" + where + ")");
            }
            return sql;
        }

        /// <summary>Whether the '+' at i joins strings: a string literal is one of the terms of its chain of operators.</summary>
        static bool StrChain(List<Tok> t, int i)
        {
            int d = t[i].Depth;
            foreach (int step in new[] { -1, 1 })
                for (int j = i + step; j >= 0 && j < t.Count && t[j].Depth >= d; j += step)
                {
                    var k = t[j]; if (k.Depth > d) continue;
                    if (k.Kind == 's' || (k.Kind == 'w' && j + 1 < t.Count && t[j + 1].Text == "(" && (k.Is("REPLICATE", "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "LTRIM", "RTRIM", "UPPER", "LOWER", "STR", "CHAR", "NCHAR", "SPACE", "DATENAME", "FORMAT", "CONCAT")
                        || (k.Is("CAST", "CONVERT") && t.Skip(j + 2).Take(Lexer.Close(t, j + 1) - j - 2).Any(x => x.Kind == 'w' && x.Upper.Contains("CHAR")))))) return true;
                    if ((k.Kind == 'p' && k.Text != "+" && k.Text != "(" && k.Text != ")" && k.Text != "." && k.Text != "||") || k.Is("AS", "FROM", "WHERE", "SELECT", "WHEN", "THEN", "ELSE", "END", "AND", "OR", "ON", "SET", "CASE", "LIKE", "IN", "IS", "NOT", "BETWEEN", "ORDER", "GROUP", "BY", "VALUES", "COLLATE")) break;
                }
            return false;
        }

        static string Part(string p)
        {
            switch (p.Trim().ToLowerInvariant())
            {
                // Any part name not listed, such as ms or an unknown word, falls through to day.
                // SQL Server rejects an unknown part and supports millisecond and smaller parts.
                case "yy": case "yyyy": case "year": return "year"; case "qq": case "q": case "quarter": return "quarter"; case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear"; case "wk": case "ww": case "week": return "week"; case "dw": case "w": case "weekday": return "weekday";
                case "hh": case "hour": return "hour"; case "mi": case "n": case "minute": return "minute"; case "ss": case "s": case "second": return "second"; default: return "day";
            }
        }

        /// <summary>DATEADD(p, n, d), DATEDIFF(p, a, b), DATEPART(p, d), DATENAME(p, d) on 'yyyy-mm-dd hh:mm:ss' text (0 is 1900-01-01; weeks start on Sunday).</summary>
        static string Date(string fn, string p, string x, string y)
        {
            // Only the literal 0 is read as 1900-01-01. SQL Server reads any number as a count of
            // days after that date, whereas here another number reaches SQLite's date functions
            // unchanged.
            Func<string, string> d = e => e.Trim() == "0" ? "'1900-01-01'" : e;
            Func<string, string, string> f = (fmt, e) => "CAST(strftime('" + fmt + "'," + d(e) + ") AS INTEGER)";
            Func<string, string> part = e => p == "year" ? f("%Y", e) : p == "month" ? f("%m", e) : p == "quarter" ? "((" + f("%m", e) + "+2)/3)" : p == "dayofyear" ? f("%j", e)
                : p == "weekday" ? "(" + f("%w", e) + "+1)" : p == "hour" ? f("%H", e) : p == "minute" ? f("%M", e) : p == "second" ? f("%S", e)
                : p == "week" ? "((" + f("%j", e) + "+CAST(strftime('%w',date(" + d(e) + ",'start of year')) AS INTEGER)-1)/7+1)" : f("%d", e);
            if (fn == "DATEPART") return part(x);
            if (fn == "DATENAME")
            {
                // Month and weekday names are the invariant English ones whatever the session
                // language, which SQL Server would follow.
                var names = p == "month" ? CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12) : p == "weekday" ? CultureInfo.InvariantCulture.DateTimeFormat.DayNames : null;
                return names == null ? "CAST(" + part(x) + " AS TEXT)" : "(CASE " + part(x) + string.Concat(names.Select((n, i) => " WHEN " + (i + 1) + " THEN '" + n + "'")) + " END)";
            }
            if (fn == "DATEADD")
            {
                string k = p == "week" ? "7*(" + x + ")" : p == "quarter" ? "3*(" + x + ")" : "(" + x + ")", unit = p == "week" || p == "dayofyear" || p == "weekday" ? "days" : p == "quarter" ? "months" : p + "s";
                // Adding months with SQLite's modifier overflows short months: DATEADD(month, 1,
                // '2001-01-31') gives 2001-03-03 here, where SQL Server gives 2001-02-28.
                return "strftime('%Y-%m-%d %H:%M:%f'," + d(y) + ",(" + k + ")||' " + unit + "')";
            }
            Func<string, string> jd = e => "julianday(date(" + d(e) + "))";
            return p == "year" ? "(" + f("%Y", y) + "-" + f("%Y", x) + ")" : p == "month" || p == "quarter" ? "(((" + f("%Y", y) + "-" + f("%Y", x) + ")*12+" + f("%m", y) + "-" + f("%m", x) + ")" + (p == "quarter" ? "/3)" : ")")
                : p == "week" ? "(CAST((" + jd(y) + "-2415019.5)/7 AS INTEGER)-CAST((" + jd(x) + "-2415019.5)/7 AS INTEGER))"
                : p == "hour" || p == "minute" || p == "second" ? "CAST(round((julianday(" + d(y) + ")-julianday(" + d(x) + "))*" + (p == "hour" ? 24 : p == "minute" ? 1440 : 86400) + ") AS INTEGER)"
                : "CAST(" + jd(y) + "-" + jd(x) + " AS INTEGER)";
        }

        /// <summary>Whether the value at i is compared (=, <>, <, >, ...): a number there gets NUMERIC affinity, so that text compares
        /// with it as a number, as SQL Server converts nvarchar to int.</summary>
        public static bool Compared(List<Tok> t, int i)
        {
            Func<int, bool> c = j => j >= 0 && j < t.Count && t[j].Kind == 'p' && (t[j].Text == "=" || t[j].Text == "<" || t[j].Text == ">" || t[j].Text == "<>" || t[j].Text == "!=" || t[j].Text == "<=" || t[j].Text == ">=");
            return c(i - 1) || c(i + 1);
        }

        static string Alias(List<Tok> t, int next, string name)
        {
            bool aliased = next < t.Count && (t[next].Is("AS") || (t[next].Kind == 'w' && !t[next].Is("WHERE", "INNER", "LEFT", "RIGHT", "JOIN", "ON", "ORDER", "GROUP", "CROSS", "FULL", "OUTER", "UNION", "HAVING")));
            return aliased ? " " : " AS \"" + name + "\" ";
        }
    }
}
