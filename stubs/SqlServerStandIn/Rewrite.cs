// Stand-in for SQL Server: rewrites T-SQL spellings into the ones SQLite reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public static class Rewrite
    {
        public const string NewId = "(lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6))))";
        const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        const string Objects = "(SELECT name COLLATE NOCASE AS name, rowid AS id, rowid AS object_id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, 'dbo' AS TABLE_SCHEMA FROM sqlite_master WHERE type IN ('table','view') UNION ALL SELECT name, 1000000+rowid, 1000000+rowid, 'P', 'P', 'dbo' FROM __procs)";
        const string Cols = "(SELECT p.name COLLATE NOCASE AS name, p.name COLLATE NOCASE AS COLUMN_NAME, m.name COLLATE NOCASE AS TABLE_NAME, m.rowid AS object_id, m.rowid AS id, p.type AS DATA_TYPE, 'dbo' AS TABLE_SCHEMA FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table','view'))";
        static readonly Dictionary<string, string> SysViews = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "sys.objects", Objects }, { "sysobjects", Objects }, { "sys.all_objects", Objects }, { "sys.sysobjects", Objects },
            { "sys.tables", "(SELECT * FROM " + Objects + " WHERE type = 'U')" }, { "INFORMATION_SCHEMA.TABLES", "(SELECT name AS TABLE_NAME, 'dbo' AS TABLE_SCHEMA, 'BASE TABLE' AS TABLE_TYPE FROM " + Objects + " WHERE type = 'U')" },
            { "sys.views", "(SELECT * FROM " + Objects + " WHERE type = 'V')" }, { "sys.procedures", "(SELECT * FROM " + Objects + " WHERE type = 'P')" },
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
        static string Unquote(Tok t) { string s = t.T; if (s[0] != '\'') s = s.Substring(1); return s.Substring(1, s.Length - 2).Replace("''", "'"); }

        /// <summary>Rewrites one statement for SQLite. Catalog names reach other files through attach.</summary>
        public static string Run(string sql, Session ses)
        {
            var t = Lexer.Lex(sql); var o = new StringBuilder(); var insertAt = new Dictionary<int, string>(); string returning = null;
            string first = t.Count > 0 ? t[0].U : "";
            for (int i = 0; i < t.Count; i++)
            {
                if (insertAt.ContainsKey(i)) o.Append(insertAt[i]);
                var k = t[i]; string u = k.U; Tok nx = i + 1 < t.Count ? t[i + 1] : null;
                bool call = nx != null && nx.T == "(";
                if (k.K == 's') { o.Append(k.T[0] == '\'' ? k.T : k.T.Substring(1)).Append(' '); continue; }
                if (k.K == 'n') { o.Append(u.StartsWith("0X") ? "X'" + k.T.Substring(2) + "'" : k.T).Append(' '); continue; }
                if (k.K == 'v')
                {
                    string r = u == "@@ROWCOUNT" ? "changes()" : u == "@@IDENTITY" ? "last_insert_rowid()" : u == "@@TRANCOUNT" ? ses.TranCount.ToString()
                        : u == "@@ERROR" || u == "@@SPID" ? "0" : u == "@@VERSION" ? "'Microsoft SQL Server stand-in'" : k.T;
                    o.Append(r).Append(' '); continue;
                }
                if (k.K == 'p')
                {
                    if (k.T == "+" && ((i > 0 && t[i - 1].K == 's') || (nx != null && nx.K == 's'))) o.Append("|| ");
                    else if (k.T == "(" && nx != null && nx.Is("NOLOCK")) i = Lexer.Close(t, i);
                    else o.Append(k.T).Append(' ');
                    continue;
                }
                // words
                if (nx != null && nx.T == "." && i + 2 < t.Count && !(k.Is("DBO", "SYS", "INFORMATION_SCHEMA")))
                {
                    int j = i + 2; bool cat = false;
                    if (t[j].T == ".") { cat = true; j++; }
                    else if (t[j].Is("DBO") && j + 1 < t.Count && t[j + 1].T == ".") { cat = true; j += 2; }
                    if (cat)
                    {
                        string c = k.Name;
                        if (!c.Equals(ses.Database, StringComparison.OrdinalIgnoreCase)) { ses.Attach(c); o.Append('"').Append(c).Append("\"."); }
                        i = j - 1; continue;
                    }
                }
                if (k.Is("DBO") && nx != null && nx.T == ".") { i++; continue; }
                string two = nx != null && nx.T == "." && i + 2 < t.Count ? k.Name + "." + t[i + 2].Name : null;
                if (two != null && SysViews.ContainsKey(two)) { o.Append(SysViews[two]).Append(Alias(t, i + 3, t[i + 2].Name)); i += 2; continue; }
                int pv = i - 1; while (pv > 0 && (t[pv].T == "." || t[pv].Is("DBO"))) pv--;
                if (SysViews.ContainsKey(k.Name) && pv >= 0 && t[pv].Is("FROM", "JOIN")) { o.Append(SysViews[k.Name]).Append(Alias(t, i + 1, k.Name)); continue; }
                if (u == "TOP" && i > 0 && t[i - 1].Is("SELECT", "DISTINCT"))
                {
                    int j = i + 1; string lim;
                    if (t[j].T == "(") { int c = Lexer.Close(t, j); lim = Run(Lexer.Text(sql, t, j, c + 1), ses); j = c + 1; }
                    else { lim = t[j].T; j++; }
                    bool pct = j < t.Count && t[j].Is("PERCENT"); if (pct) j++;
                    if (j + 1 < t.Count && t[j].Is("WITH") && t[j + 1].Is("TIES")) j += 2;
                    if (!pct)
                    {
                        int e = j; while (e < t.Count && !(t[e].T == ")" && t[e].Depth < k.Depth) && !(t[e].T == ";" && t[e].Depth == k.Depth)) e++;
                        insertAt[e] = (insertAt.ContainsKey(e) ? insertAt[e] : "") + " LIMIT " + lim + " ";
                    }
                    i = j - 1; continue;
                }
                if (u == "WITH" && call && i + 2 < t.Count && t[i + 2].Is("NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "NOWAIT", "TABLOCK", "TABLOCKX", "READUNCOMMITTED", "INDEX"))
                { i = Lexer.Close(t, i + 1); continue; }
                if (u == "INSERT" && nx != null && !nx.Is("INTO")) { o.Append("INSERT INTO "); continue; }
                if (u == "DELETE" && nx != null && !nx.Is("FROM")) { o.Append("DELETE FROM "); continue; }
                if (u == "OUTPUT" && (first == "INSERT" || first == "UPDATE" || first == "DELETE"))
                {
                    int j = i + 1; var r = new StringBuilder();
                    while (j < t.Count && !(t[j].Depth == k.Depth && t[j].Is("VALUES", "SELECT", "WHERE", "FROM", "DEFAULT")))
                    {
                        if (t[j].Is("INSERTED", "DELETED") && j + 1 < t.Count && t[j + 1].T == ".") { j += 2; continue; }
                        r.Append(t[j].T).Append(' '); j++;
                    }
                    returning = " RETURNING " + r; i = j - 1; continue;
                }
                if (call)
                {
                    int c = Lexer.Close(t, i + 1); var args = Lexer.SplitCommas(t, i + 2, c);
                    Func<int, string> A = n => n < args.Count ? Run(Lexer.Text(sql, t, args[n][0], args[n][1]), ses) : "";
                    Func<int, string> L = n => n < args.Count && t[args[n][0]].K == 's' ? Unquote(t[args[n][0]]) : null;
                    string r = null;
                    switch (u)
                    {
                        case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": r = Now; break;
                        case "GETUTCDATE": case "SYSUTCDATETIME": r = "strftime('%Y-%m-%d %H:%M:%f','now')"; break;
                        case "NEWID": case "NEWSEQUENTIALID": r = NewId; break;
                        case "SCOPE_IDENTITY": case "IDENT_CURRENT": r = "last_insert_rowid()"; break;
                        case "DB_NAME": r = Lit(ses.Database); break;
                        case "USER_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "HOST_NAME": case "APP_NAME": r = "'dbo'"; break;
                        case "CHARINDEX": r = "instr(" + A(1) + "," + A(0) + ")"; break;
                        case "CONVERT": case "TRY_CONVERT": r = "CAST(" + A(1) + " AS " + Lexer.Text(sql, t, args[0][0], args[0][1]) + ")"; break;
                        case "LEFT": r = "substr(" + A(0) + ",1," + A(1) + ")"; break;
                        case "RIGHT": r = "substr(" + A(0) + ",-(" + A(1) + "))"; break;
                        case "YEAR": r = "CAST(strftime('%Y'," + A(0) + ") AS INTEGER)"; break;
                        case "MONTH": r = "CAST(strftime('%m'," + A(0) + ") AS INTEGER)"; break;
                        case "DAY": r = "CAST(strftime('%d'," + A(0) + ") AS INTEGER)"; break;
                        case "OBJECT_ID":
                            r = L(0) == null ? "NULL" : "(SELECT id FROM " + Objects + " WHERE name = " + Lit(BareName(L(0))) + " COLLATE NOCASE)"; break;
                        case "OBJECTPROPERTY":
                            string prop = (L(1) ?? "").ToLowerInvariant();
                            r = prop == "isprocedure" ? "((" + A(0) + ") >= 1000000)" : prop.Contains("table") ? "((" + A(0) + ") < 1000000)" : "1"; break;
                        case "COL_LENGTH":
                            r = "(SELECT 1 FROM pragma_table_info(" + Lit(BareName(L(0) ?? "")) + ") WHERE name = " + Lit(L(1) ?? "") + " COLLATE NOCASE)"; break;
                    }
                    if (r != null) { o.Append(r).Append(' '); i = c; continue; }
                    string ren = u == "ISNULL" ? "IFNULL" : u == "LEN" ? "length" : u == "SUBSTRING" ? "substr" : u == "CEILING" ? "ceil" : u == "DATALENGTH" ? "length" : u == "SPACE" ? null : null;
                    if (ren != null) { o.Append(ren).Append(' '); continue; }
                }
                if (u == "CURRENT_TIMESTAMP") { o.Append(Now).Append(' '); continue; }
                o.Append(k.K == 'w' && k.T[0] == '[' ? "\"" + k.Name + "\"" : k.T).Append(' ');
            }
            if (insertAt.ContainsKey(t.Count)) o.Append(insertAt[t.Count]);
            if (returning != null) { string s = o.ToString().TrimEnd(' ', ';'); return s + returning; }
            return o.ToString();
        }

        static string Alias(List<Tok> t, int next, string name)
        {
            bool aliased = next < t.Count && (t[next].Is("AS") || (t[next].K == 'w' && !t[next].Is("WHERE", "INNER", "LEFT", "RIGHT", "JOIN", "ON", "ORDER", "GROUP", "CROSS", "FULL", "OUTER", "UNION", "HAVING")));
            return aliased ? " " : " AS \"" + name + "\" ";
        }
    }
}
