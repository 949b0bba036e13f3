// Stand-in for SQL Server: one client session running T-SQL on SQLite (one file per catalog).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlError : Exception
    {
        public int Number;
        public SqlError(string m, int n = 50000) : base(m) { Number = n; }
    }

    public class Result { public Column[] Columns; public List<object[]> Rows = new List<object[]>(); }

    public class Session
    {
        public static string DataDir, DefaultCatalog = "master";
        static long txSeq;
        public string Database; string loginDb; SqliteConnection cn;
        public int TranCount; public long TxId; int txChange; int savepoint, inProc; bool tranSp;
        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static string FileOf(string catalog)
        {
            // A catalog that has no file yet is created empty when it is opened, since the SQLite
            // connection creates missing files; SQL Server instead raises error 911 for a database
            // that does not exist.
            if (!Regex.IsMatch(catalog, @"^[\w\- ]+$")) throw new SqlError("Invalid catalog name '" + catalog + "'", 911);
            return Path.Combine(DataDir, catalog + ".db");
        }

        [ThreadStatic] static Session current;
        static Session() { SqliteFunction.RegisterFunction(typeof(Udf)); }

        /// <summary>__udf('name', args...): a scalar user function (CREATE FUNCTION text kept by name) run on the calling session.</summary>
        [SqliteFunction(Name = "__udf", Arguments = -1, FuncType = FunctionType.Scalar)]
        class Udf : SqliteFunction { public override object Invoke(object[] a) { return current.Function(Convert.ToString(a[0]), a.Skip(1).ToArray()); } }

        public void Login(string db) { current = this; loginDb = string.IsNullOrEmpty(db) ? DefaultCatalog : db; Use(loginDb); }

        void Use(string db)
        {
            var c = new SqliteConnection("Data Source=" + FileOf(db) + ";Version=3;");
            c.Open();
            Exec(c, "PRAGMA busy_timeout=20000");
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = '__procs'";
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0) Exec(c, "CREATE TABLE IF NOT EXISTS __procs(name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
            }
            if (cn != null) cn.Dispose();
            cn = c; Database = db; attached.Clear();
        }

        List<string> Rows(string sql) { var l = new List<string>(); using (var cmd = cn.CreateCommand()) { cmd.CommandText = sql; using (var r = cmd.ExecuteReader()) while (r.Read()) l.Add(r.GetString(0)); } return l; }

        static void Exec(SqliteConnection c, string sql) { using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); } }

        public void Attach(string catalog)
        {
            if (attached.Contains(catalog)) return;
            Exec(cn, "ATTACH DATABASE '" + FileOf(catalog).Replace("'", "''") + "' AS \"" + catalog + "\"");
            Exec(cn, "CREATE TABLE IF NOT EXISTS \"" + catalog + "\".__procs(name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
            attached.Add(catalog);
        }

        /// <summary>What the client's reset asks: no open transaction (unless it asks to keep it), the login catalog.</summary>
        public void Reset(bool keepTran = false)
        {
            if (TranCount > 0 && !keepTran) { try { Exec(cn, "ROLLBACK"); } catch { } TranCount = 0; }
            txChange = 0;
            foreach (var tt in Rows("SELECT name FROM sqlite_temp_master WHERE type = 'table'")) Exec(cn, "DROP TABLE temp.\"" + tt + "\"");
            if (loginDb != null && !string.Equals(Database, loginDb, StringComparison.OrdinalIgnoreCase)) Use(loginDb);
        }

        public void Close() { try { Reset(); } catch { } if (cn != null) cn.Dispose(); cn = null; }

        /// <summary>1 begun, 2 committed, 3 rolled back since the last call.</summary>
        public int TakeTxChange() { int t = txChange; txChange = 0; return t; }

        class Ctx { public Dictionary<string, object> Vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase); public List<object> Items = new List<object>(); public bool Returned; public int Jump; public object Ret; }

        // ---------------------------------------------------------------- batches
        public List<object> Batch(string sql, Dictionary<string, object> vars)
        {
            var ctx = new Ctx(); if (vars != null) foreach (var kv in vars) ctx.Vars[kv.Key] = kv.Value;
            foreach (var part in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var t = Lexer.Lex(part); if (t.Count == 0) continue;
                if (IsModule(t)) { Ddl(part, t, ctx); continue; }
                Block(part, t, 0, t.Count, ctx);
            }
            if (vars != null) foreach (var k in vars.Keys.ToList()) vars[k] = ctx.Vars[k];
            return ctx.Items;
        }

        static bool IsModule(List<Tok> t)
        {
            int i = 0; if (!t[0].Is("CREATE", "ALTER")) return false;
            if (t.Count > 2 && t[1].Is("OR")) i = 2;
            return t.Count > i + 1 && t[i + 1].Is("PROC", "PROCEDURE", "FUNCTION", "VIEW", "TRIGGER");
        }

        void Block(string s, List<Tok> t, int a, int to, Ctx ctx)
        {
            int i = a;
            while (i < to && !ctx.Returned && ctx.Jump == 0)
            {
                if (t[i].Text == ";") { i++; continue; }
                if (t[i].Is("IF"))
                {
                    int c = Lexer.StmtEnd(t, i, to), b = Lexer.UnitEnd(t, c, to), e = b;
                    while (e < to && t[e].Text == ";") e++;
                    bool hasElse = e < to && t[e].Is("ELSE"); int ee = hasElse ? Lexer.UnitEnd(t, e + 1, to) : b;
                    bool cond;
                    string condText = Lexer.Text(s, t, i + 1, c);
                    try { cond = Convert.ToInt64(Scalar("CASE WHEN " + condText + " THEN 1 ELSE 0 END", ctx) ?? 0L) != 0; }
                    catch (Exception ex)
                    {
                        // A failing IF condition in front of CREATE, ALTER, DROP or EXEC is only
                        // logged, and its branch runs as if true; SQL Server fails the whole
                        // statement.
                        if (!t[c].Is("CREATE", "ALTER", "DROP", "EXEC", "EXECUTE")) throw new SqlError("Statement failed: IF " + Short(condText) + " -- " + ex.Message.Replace("\n", " "));
                        Log.Write("condition not evaluated, DDL run anyway: " + Short(condText) + ": " + ex.Message); cond = true;
                    }
                    if (cond) Block(s, t, c, b, ctx); else if (hasElse) Block(s, t, e + 1, ee, ctx);
                    i = ee; continue;
                }
                if (t[i].Is("BEGIN") && !(i + 1 < to && t[i + 1].Is("TRAN", "TRANSACTION", "DISTRIBUTED")))
                {
                    int e = Lexer.UnitEnd(t, i, to), end = Lexer.BlockEnd(t, i, to);
                    int st = i + 1 < to && t[i + 1].Is("TRY") ? i + 2 : i + 1;
                    if (st == i + 2)
                    {
                        try { Block(s, t, st, end, ctx); }
                        catch (Exception ex) { Log.Write("caught: " + ex.Message); int cs = end + 2; if (cs + 1 < e && t[cs].Is("BEGIN")) Block(s, t, cs + 2, Lexer.BlockEnd(t, cs, to), ctx); }
                    }
                    else Block(s, t, st, end, ctx);
                    i = e; continue;
                }
                if (t[i].Is("WHILE"))
                {
                    int c = Lexer.StmtEnd(t, i, to), b = Lexer.UnitEnd(t, c, to); string cond = "CASE WHEN " + Lexer.Text(s, t, i + 1, c) + " THEN 1 ELSE 0 END";
                    for (int n = 0; !ctx.Returned && Convert.ToInt64(Scalar(cond, ctx) ?? 0L) != 0; n++)
                    {
                        // SQL Server puts no cap on WHILE iterations; this stub stops with an
                        // error after a million.
                        if (n > 1000000) throw new SqlError("WHILE ran a million times: " + Short(cond));
                        Block(s, t, c, b, ctx); int j = ctx.Jump; ctx.Jump = 0; if (j == 1) break;
                    }
                    i = b; continue;
                }
                int se = Lexer.StmtEnd(t, i, to);
                Statement(Lexer.Text(s, t, i, se), ctx);
                i = se;
            }
        }

        static string Short(string s) { s = Regex.Replace(s, @"\s+", " ").Trim(); return s.Length > 300 ? s.Substring(0, 300) + "..." : s; }

        object Scalar(string expr, Ctx ctx)
        {
            var r = Query("SELECT " + expr, ctx) as Result;
            return r == null || r.Rows.Count == 0 ? null : r.Rows[0][0];
        }

        void Statement(string sql, Ctx ctx)
        {
            var t = Lexer.Lex(sql); string u = t[0].Upper;
            try
            {
                switch (u)
                {
                    case "DECLARE":
                        foreach (var p in Lexer.SplitCommas(t, 1, t.Count))
                        {
                            if (t[p[0]].Kind != 'v') throw new SqlError("Unsupported DECLARE");
                            if (p[0] + 1 < p[1] && t[p[0] + 1].Is("CURSOR")) throw new SqlError("Cursors are not supported");
                            if (p[0] + 1 < p[1] && t[p[0] + 1].Is("TABLE"))
                            {
                                string c = "CREATE TABLE [" + t[p[0]].Text + "] " + Lexer.Text(sql, t, p[0] + 2, p[1]);
                                Exec(cn, "DROP TABLE IF EXISTS temp.\"" + t[p[0]].Text + "\""); Schema.CreateTable(cn, c, Lexer.Lex(c), this); continue;
                            }
                            int eq = Enumerable.Range(p[0], p[1] - p[0]).FirstOrDefault(j => t[j].Text == "=");
                            ctx.Vars[t[p[0]].Text] = eq > 0 ? Scalar(Lexer.Text(sql, t, eq + 1, p[1]), ctx) : null;
                        }
                        return;
                    case "SET":
                        // SET options such as NOCOUNT, XACT_ABORT or IDENTITY_INSERT fall through
                        // here and do nothing; only variable assignments take effect.
                        if (t.Count > 2 && t[1].Kind == 'v')
                        {
                            string op = t[2].Text; string e = Lexer.Text(sql, t, 3, t.Count);
                            ctx.Vars[t[1].Text] = Scalar(op == "=" ? e : t[1].Text + " " + op.Substring(0, 1) + " (" + e + ")", ctx);
                        }
                        return;
                    // SAVE TRANSACTION sets no savepoint, and ROLLBACK with a savepoint name
                    // undoes the whole transaction; in SQL Server, SAVE TRANSACTION sets a
                    // savepoint that ROLLBACK can undo to.
                    case "BEGIN": case "COMMIT": case "ROLLBACK": case "SAVE": Tran(u, t); return;
                    case "USE": Use(t[1].Name); return;
                    // PRINT goes only to the log; SQL Server sends it to the client as an
                    // informational message.
                    case "PRINT": Log.Write("PRINT " + sql); return;
                    case "RETURN": if (t.Count > 1) ctx.Ret = Scalar(Lexer.Text(sql, t, 1, t.Count), ctx); ctx.Returned = true; return;
                    case "BREAK": ctx.Jump = 1; return;
                    case "CONTINUE": ctx.Jump = 2; return;
                    // Every RAISERROR or THROW aborts with number 50000 and the first string
                    // literal as its text. Severity, state, format arguments and a THROW error
                    // number are ignored. In SQL Server, RAISERROR with severity 10 or lower only
                    // sends a message and does not stop the batch.
                    case "RAISERROR": case "THROW":
                        var m = t.FirstOrDefault(x => x.Kind == 's');
                        throw new SqlError(m == null ? sql : m.Text.TrimStart('N').Trim('\'').Replace("''", "'"), 50000);
                    case "EXEC": case "EXECUTE": Exec(sql, t, ctx); return;
                    case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "WITH":
                        var r = Query(sql, ctx); if (r != null) ctx.Items.Add(r); return;
                    case "CREATE": case "ALTER": case "DROP": case "TRUNCATE": case "GRANT": case "DENY": case "REVOKE": case "DBCC":
                        Ddl(sql, t, ctx); return;
                }
                throw new SqlError("Statement not supported by the stand-in");
            }
            catch (SqlError e) when (!e.Message.StartsWith("Statement ")) { throw new SqlError("Statement failed: " + Short(sql) + " -- " + e.Message, e.Number); }
            catch (SqliteException e)
            {
                string msg = e.Message.Replace("\r", "").Replace("\n", " ");
                var nt = Regex.Match(msg, @"(?:no such (table|column):|has no (column) named) ([\w.\[\]""]+)");
                if (msg.Contains("Conversion failed when converting date")) msg = "Conversion failed when converting date and/or time from character string.";
                if (nt.Success) msg = (nt.Groups[1].Value == "table" ? "Invalid object name '" : "Invalid column name '") + nt.Groups[3].Value.Trim('"') + "'. (" + msg + ")";
                // Any SQLite error that matches none of these patterns is reported as 208 (invalid
                // object name), whatever its cause.
                throw new SqlError("Statement failed: " + Short(sql) + " -- " + msg, msg.Contains("Conversion failed when converting date") ? 241 : msg.Contains("UNIQUE constraint failed") ? 2627 : nt.Success && nt.Groups[1].Value != "table" ? 207 : 208);
            }
            catch (Exception e) when (!(e is SqlError)) { throw new SqlError("Statement failed: " + Short(sql) + " -- " + e.Message); }
        }

        void Tran(string u, List<Tok> t)
        {
            // inside a procedure's savepoint SQLite has a transaction already: the procedure's own one is a savepoint
            if (u == "BEGIN") { if (TranCount++ == 0) { tranSp = inProc > 0; Exec(cn, tranSp ? "SAVEPOINT tran" : "BEGIN"); TxId = ++txSeq; txChange = 1; } }
            else if (u == "COMMIT") { if (TranCount > 0 && --TranCount == 0) { Exec(cn, tranSp ? "RELEASE tran" : "COMMIT"); txChange = 2; } }
            else if (u == "ROLLBACK") { if (TranCount > 0) { if (tranSp) Exec(cn, "ROLLBACK TO tran"); Exec(cn, tranSp ? "RELEASE tran" : "ROLLBACK"); TranCount = 0; txChange = 3; } }
        }

        // ---------------------------------------------------------------- queries
        object Query(string sql, Ctx ctx)
        {
            var t = Lexer.Lex(sql);
            // FROM/JOIN dbo.F(args) of a table-valued function reads a temporary table of its rows
            for (int i = 1; i + 1 < t.Count; i++)
            {
                int s = i; while (s > 1 && t[s - 1].Text == ".") s -= 2;
                if (t[i].Kind != 'w' || t[i + 1].Text != "(" || !t[s - 1].Is("FROM", "JOIN") || !IsFunction(t[i].Name)) continue;
                int c = Lexer.Close(t, i + 1);
                var args = Lexer.SplitCommas(t, i + 2, c).Select(a => Scalar(Lexer.Text(sql, t, a[0], a[1]), ctx)).ToArray();
                sql = sql.Substring(0, t[s].Pos) + "[" + TableFunction(t[i].Name, args) + "]" + sql.Substring(t[c].End); t = Lexer.Lex(sql);
            }
            var assign = new List<string>();
            if (t[0].Is("SELECT"))
            {
                // SELECT [TOP n] @v = expr, ... assigns the last row's values to the variables.
                int li = !t[1].Is("TOP") ? 1 : t[2].Text == "(" ? Lexer.Close(t, 2) + 1 : 3;
                var parts = Lexer.SplitCommas(t, li, FromIndex(t));
                if (parts.Count > 0 && t[parts[0][0]].Kind == 'v' && parts[0][0] + 1 < t.Count && t[parts[0][0] + 1].Text == "=")
                {
                    if (FromIndex(t) == t.Count) { foreach (var p in parts) ctx.Vars[t[p[0]].Text] = Scalar(Lexer.Text(sql, t, p[0] + 2, p[1]), ctx); return null; }
                    var exprs = parts.Select(p => { assign.Add(t[p[0]].Text); return Lexer.Text(sql, t, p[0] + 2, p[1]); });
                    int f = FromIndex(t);
                    sql = "SELECT " + Lexer.Text(sql, t, 1, li) + " " + string.Join(", ", exprs) + " " + (f < t.Count ? sql.Substring(t[f].Pos) : "");
                }
            }
            int into = t[0].Is("SELECT") ? t.FindIndex(x => x.Depth == 0 && x.Is("INTO")) : -1, ne = into + 1;
            string intoTable = null;
            if (into > 0 && into < FromIndex(t))
            {
                while (ne + 1 < t.Count && t[ne + 1].Text == ".") ne += 2;
                intoTable = t[ne].Name; sql = Lexer.Text(sql, t, 0, into) + " " + (ne + 1 < t.Count ? sql.Substring(t[ne + 1].Pos) : "");
            }
            string q = Rewrite.Run(sql, this);
            if (intoTable != null) q = "CREATE " + (intoTable[0] == '#' ? "TEMP " : "") + "TABLE \"" + intoTable + "\" AS " + q;
            using (var cmd = cn.CreateCommand())
            {
                var qt = Lexer.Lex(q);
                for (int j = qt.Count - 1; j >= 0; j--)
                {   // a compared number parameter gets NUMERIC affinity (see Rewrite.Compared)
                    object val; if (qt[j].Kind == 'v' && ctx.Vars.TryGetValue(qt[j].Text, out val) && (ToDb(val) is long || ToDb(val) is double) && Rewrite.Compared(qt, j))
                        q = q.Substring(0, qt[j].Pos) + "CAST(" + qt[j].Text + " AS NUMERIC)" + q.Substring(qt[j].End);
                }
                cmd.CommandText = q;
                foreach (var v in Lexer.Lex(q).Where(x => x.Kind == 'v').Select(x => x.Text).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    if (!ctx.Vars.ContainsKey(v)) throw new SqlError("Must declare the scalar variable \"" + v + "\".", 137);
                    cmd.Parameters.Add(new SqliteParameter(v, ToDb(ctx.Vars[v])));
                }
                bool rows = (t[0].Is("SELECT") && intoTable == null) || q.Contains(" RETURNING ") || (t[0].Is("WITH") && !Lexer.Lex(q).Any(x => x.Depth == 0 && x.Is("INSERT", "UPDATE", "DELETE")));
                if (!rows) return cmd.ExecuteNonQuery();
                using (var r = cmd.ExecuteReader())
                {
                    var res = Read(r, Casts(t));
                    if (assign.Count == 0) return res;
                    if (res.Rows.Count > 0) for (int i = 0; i < assign.Count; i++) ctx.Vars[assign[i]] = res.Rows[res.Rows.Count - 1][i];
                    return null;
                }
            }
        }

        static int FromIndex(List<Tok> t)
        {
            for (int i = 1; i < t.Count; i++) if (t[i].Depth == t[0].Depth && t[i].Is("FROM", "WHERE", "ORDER", "GROUP", "UNION")) return i;
            return t.Count;
        }

        public static object ToDb(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is Guid) return v.ToString();
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is decimal) return (double)(decimal)v;
            if (v is byte || v is short || v is int) return Convert.ToInt64(v);
            if (v is TimeSpan) return v.ToString();
            return v;
        }

        static object Get(SqliteDataReader r, int i)
        {
            try { return r.GetValue(i); }
            catch
            {
                try { var s = r.GetString(i); return string.IsNullOrEmpty(s) ? (object)DBNull.Value : s; } catch { return DBNull.Value; }
            }
        }

        /// <summary>The types that the select list's aliased CAST/CONVERT (or ISNULL/COALESCE of one) items name, by alias.</summary>
        static Dictionary<string, string> Casts(List<Tok> t)
        {
            var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!t[0].Is("SELECT")) return h;
            foreach (var p in Lexer.SplitCommas(t, 1, FromIndex(t)))
            {
                int a = p[0], b = p[1] - 2; if (b - a < 3 || !t[b].Is("AS") || !t[a].Is("CAST", "CONVERT", "ISNULL", "COALESCE", "TRY_CAST", "TRY_CONVERT")) continue;
                int c = Enumerable.Range(a, b - a).FirstOrDefault(j => t[j].Is("CAST", "CONVERT", "TRY_CAST", "TRY_CONVERT") && t[j + 1].Text == "(");
                if (c == 0) continue;
                int cl = Lexer.Close(t, c + 1), at = t[c].Upper.EndsWith("CAST") ? Enumerable.Range(c, cl - c).Last(j => t[j].Depth == t[c + 1].Depth + 1 && t[j].Is("AS")) + 1 : c + 2;
                h[t[b + 1].Name] = t[at].Name + (t[at + 1].Text == "(" ? string.Concat(t.Skip(at + 1).Take(Lexer.Close(t, at + 1) - at).Select(x => x.Text)) : "");
            }
            return h;
        }

        static Result Read(SqliteDataReader r, Dictionary<string, string> casts = null)
        {
            var res = new Result(); int n = r.FieldCount;
            while (r.Read()) { var row = new object[n]; for (int i = 0; i < n; i++) row[i] = Get(r, i); res.Rows.Add(row); }
            res.Columns = new Column[n];
            for (int i = 0; i < n; i++) res.Columns[i] = Type(r.GetName(i), string.IsNullOrEmpty(r.GetDataTypeName(i)) && casts != null && casts.ContainsKey(r.GetName(i)) ? casts[r.GetName(i)] : r.GetDataTypeName(i), res.Rows, i);
            return res;
        }

        /// <summary>The column's SQL Server type from its declared type, else from its values; values are converted to it.</summary>
        static Column Type(string name, string decl, List<object[]> rows, int i)
        {
            string d = Regex.Replace((decl ?? "").ToLowerInvariant(), @"\(.*", "").Trim().Split(' ')[0];
            var vals = rows.Select(x => x[i]).Where(x => !(x is DBNull)).ToList();
            object proto = null; byte scale = 0;
            switch (d)
            {
                case "int": proto = 0; break; case "bigint": proto = 0L; break; case "smallint": proto = (short)0; break;
                case "tinyint": proto = (byte)0; break; case "bit": proto = false; break;
                case "float": case "real": proto = 0.0; break;
                case "datetime": case "smalldatetime": case "date": case "datetime2": proto = DateTime.MinValue; break;
                case "uniqueidentifier": proto = Guid.Empty; break;
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": proto = new byte[0]; break;
                case "decimal": case "numeric": case "money": case "smallmoney":
                    proto = 0m; var m = Regex.Match(decl, @",\s*(\d+)"); if (m.Success) scale = byte.Parse(m.Groups[1].Value); break;
                case "": case "num": case "integer": break;
                default: proto = ""; break;
            }
            if (proto == null && vals.Count > 0)
            {
                proto = vals[0];
                if (proto is long && vals.All(v => v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue)) proto = 0;
                if (proto is double) proto = 0m;
                if (proto is string && vals.All(v => v is string && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d+)?$"))) proto = DateTime.MinValue;
                if (proto is string && vals.All(v => v is string && Regex.IsMatch((string)v, @"^[0-9a-fA-F]{8}-([0-9a-fA-F]{4}-){3}[0-9a-fA-F]{12}$"))) proto = Guid.Empty;
            }
            var c = Column.Of(proto, name);
            if (d == "money" || d == "smallmoney") { c.Tds = 0x6E; c.Len = 8; }
            try
            {
                foreach (var row in rows) if (!(row[i] is DBNull)) row[i] = Coerce(row[i], proto);
                if (c.Tds == 0x6A) c.Scale = Math.Max(scale, (byte)Math.Min(10, rows.Where(x => x[i] is decimal).Select(x => (decimal.GetBits((decimal)x[i])[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max()));
            }
            catch
            {
                c = Column.Of("", name);
                foreach (var row in rows) if (!(row[i] is DBNull)) row[i] = row[i] is byte[]? BitConverter.ToString((byte[])row[i]) : Convert.ToString(row[i], CultureInfo.InvariantCulture);
            }
            if (c.Tds == 0xE7 && rows.Any(x => x[i] is string && ((string)x[i]).Length > 4000)) c.Len = 0xFFFF;
            if (c.Tds == 0xA5 && rows.Any(x => x[i] is byte[] && ((byte[])x[i]).Length > 8000)) c.Len = 0xFFFF;
            return c;
        }

        static object Coerce(object v, object proto)
        {
            if (proto == null || v.GetType() == proto.GetType()) return v;
            if (proto is string) return v is byte[]? BitConverter.ToString((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture);
            if (proto is Guid) return new Guid(v.ToString());
            if (proto is byte[]) return v is string ? System.Text.Encoding.Unicode.GetBytes((string)v) : (byte[])v;
            if (proto is DateTime && v is string) return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
            if (proto is bool && v is string) return (string)v == "1" || ((string)v).Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(v, proto.GetType(), CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- procedures
        void Exec(string sql, List<Tok> t, Ctx ctx)
        {
            int i = 1;
            if (t[i].Text == "(") { ctx.Items.AddRange(Batch(Convert.ToString(Scalar(Lexer.Text(sql, t, 2, Lexer.Close(t, 1)), ctx)), null)); return; }
            string ret = null; if (t[i].Kind == 'v' && t[i + 1].Text == "=") { ret = t[i].Text; i += 2; }
            int ns = i; while (i + 1 < t.Count && t[i + 1].Text == ".") i += 2;
            string name = Lexer.Text(sql, t, ns, i + 1); i++;
            var ps = new List<Param>(); var outs = new Dictionary<Param, string>();
            foreach (var a in Lexer.SplitCommas(t, i, t.Count))
            {
                if (a[0] >= a[1]) continue;
                var p = new Param(); int s = a[0], e = a[1];
                if (t[s].Kind == 'v' && s + 1 < e && t[s + 1].Text == "=") { p.Name = t[s].Text; s += 2; }
                if (t[e - 1].Is("OUTPUT", "OUT")) { p.Output = true; e--; if (t[s].Kind == 'v') outs[p] = t[s].Text; }
                p.Value = Scalar(Lexer.Text(sql, t, s, e), ctx); ps.Add(p);
            }
            ctx.Items.AddRange(Call(name, ps));
            foreach (var kv in outs) ctx.Vars[kv.Value] = kv.Key.Value;
            // The return-code variable of EXEC @r = proc is always set to 0; SQL Server assigns
            // the value given by the procedure's RETURN statement.
            if (ret != null) ctx.Vars[ret] = 0;
        }

        public List<object> Call(string name, List<Param> ps)
        {
            string n = Rewrite.BareName(name);
            if (n.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var vars = ps.Skip(2).ToDictionary(p => p.Name, p => p.Value, StringComparer.OrdinalIgnoreCase);
                var items = Batch(Convert.ToString(ps[0].Value), vars);
                foreach (var p in ps.Skip(2)) p.Value = vars[p.Name];
                return items;
            }
            if (n.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) { Reset(); return new List<object>(); }
            // Every other sp_ or xp_ procedure, including a user procedure with such a name, does
            // nothing and returns no result sets; SQL Server runs it.
            if (n.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) || n.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
            { Log.Write("accepted without effect: EXEC " + n); return new List<object>(); }
            string body = Body(n);
            if (body != null)
            {
                string sp = "sp" + (++savepoint);
                Exec(cn, "SAVEPOINT " + sp);
                try
                {
                    inProc++; var items = RunBody(body, ps).Items;
                    Exec(cn, "RELEASE " + sp); return items;
                }
                catch (Exception e)
                {
                    if (tranSp && TranCount > 0) TranCount = 0;
                    Exec(cn, "ROLLBACK TO " + sp); Exec(cn, "RELEASE " + sp);
                    Log.Write("procedure " + n + " failed: " + e.Message);
                    var se = e as SqlError;
                    throw se != null ? se : new SqlError("Procedure " + n + ": " + e.Message);
                }
                finally { inProc--; }
            }
            throw new SqlError("Could not find stored procedure '" + n + "'.", 2812);
        }

        string Body(string n)
        {
            using (var cmd = cn.CreateCommand()) { cmd.CommandText = "SELECT body FROM __procs WHERE name = @n"; cmd.Parameters.Add(new SqliteParameter("@n", n)); return cmd.ExecuteScalar() as string; }
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> funcs = new System.Collections.Concurrent.ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Whether n is a user function of the catalog (cached; the cache is cleared whenever a procedure or function text changes).</summary>
        public bool IsFunction(string n)
        {
            return funcs.GetOrAdd(Database + "." + n, k => { var b = Body(n); return b != null && Regex.IsMatch(b, @"^(\s|--[^\n]*\n|/\*.*?\*/)*(CREATE|ALTER)\s+(OR\s+ALTER\s+)?FUNCTION\b", RegexOptions.IgnoreCase | RegexOptions.Singleline); });
        }

        object Function(string n, object[] args)
        {
            string body = Body(n); if (body == null) throw new SqlError("Cannot find the user function '" + n + "'.", 4121);
            var ctx = RunBody(body, args.Select(v => new Param { Value = v is DBNull ? null : v }).ToList());
            var m = Regex.Match(body, @"RETURNS\s+\[?(\w+)", RegexOptions.IgnoreCase);
            object r = ctx.Ret; if (r != null && m.Success && m.Groups[1].Value.ToLowerInvariant().Contains("char")) r = Convert.ToString(r, CultureInfo.InvariantCulture);
            return r ?? DBNull.Value;
        }

        /// <summary>Runs a table-valued function (RETURNS @t TABLE (...) with its statements, or RETURNS TABLE AS RETURN (SELECT ...)) into a new temporary table; gives its name.</summary>
        string TableFunction(string n, object[] args)
        {
            string body = Body(n), tn = "#__tvf" + (++savepoint); var t = Lexer.Lex(body); var ps = args.Select(v => new Param { Value = v is DBNull ? null : v }).ToList();
            int r = t.FindIndex(x => x.Depth == 0 && x.Is("RETURNS"));
            if (r < 0) throw new SqlError("'" + n + "' is not a table-valued function.", 215);
            if (t[r + 1].Kind == 'v')
            {
                string tv = t[r + 1].Text, c = "CREATE TABLE [" + tv + "] " + Lexer.Text(body, t, r + 3, Lexer.Close(t, r + 3) + 1);
                Exec(cn, "DROP TABLE IF EXISTS temp.\"" + tv + "\""); Schema.CreateTable(cn, c, Lexer.Lex(c), this);
                RunBody(body, ps); Exec(cn, "ALTER TABLE temp.\"" + tv + "\" RENAME TO \"" + tn + "\"");
            }
            else
            {
                int ret = t.FindIndex(r, x => x.Depth == 0 && x.Is("RETURN")), e = t.Count; while (t[e - 1].Text == ";") e--;
                int b = ret + 1; if (t[b].Text == "(" && Lexer.Close(t, b) == e - 1) { b++; e--; }
                RunBody(body.Substring(0, t[ret].Pos) + "SELECT * INTO [" + tn + "] FROM (" + Lexer.Text(body, t, b, e) + ") AS x__", ps);
            }
            return tn;
        }

        Ctx RunBody(string body, List<Param> ps)
        {
            var t = Lexer.Lex(body); int i = 0;
            while (i < t.Count && !t[i].Is("PROC", "PROCEDURE", "FUNCTION")) i++;
            int s = ++i; i++; while (i < t.Count && t[i].Text == ".") i += 2;
            string proc = Rewrite.BareName(Lexer.Text(body, t, s, i)); int a = i; while (i < t.Count && !(t[i].Depth == 0 && t[i].Is("AS", "RETURNS"))) i++;
            int b = i; while (i < t.Count && !(t[i].Depth == 0 && t[i].Is("AS"))) i++;
            if (i >= t.Count) throw new SqlError("No AS in the procedure text");
            if (a < b && t[a].Text == "(" && Lexer.Close(t, a) == b - 1) { a++; b--; }
            var ctx = new Ctx(); var names = new List<string>(); var outs = new List<string>();
            foreach (var p in Lexer.SplitCommas(t, a, b))
            {
                if (p[0] >= p[1] || t[p[0]].Kind != 'v') continue;
                string pn = t[p[0]].Text; names.Add(pn); int e = p[1];
                if (t[e - 1].Is("OUTPUT", "OUT", "READONLY")) e--;
                int eq = Enumerable.Range(p[0], e - p[0]).FirstOrDefault(j => t[j].Text == "=");
                ctx.Vars[pn] = eq > 0 ? Scalar(Lexer.Text(body, t, eq + 1, e), ctx) : null;
            }
            for (int k = 0; k < ps.Count; k++)
            {
                if (k >= names.Count && ps[k].Name == null) throw new SqlError("Procedure or function " + proc + " has too many arguments specified.", 8144);
                string pn = ps[k].Name ?? names[k];
                if (!pn.StartsWith("@")) pn = "@" + pn;
                if (!names.Contains(pn, StringComparer.OrdinalIgnoreCase)) throw new SqlError(pn + " is not a parameter for procedure " + proc + ".", 8145);
                ps[k].Name = ps[k].Name ?? pn; if (!ps[k].Default || !ctx.Vars.ContainsKey(pn)) ctx.Vars[pn] = ps[k].Value;
            }
            Block(body, t, i + 1, t.Count, ctx);
            foreach (var p in ps) if (p.Output && ctx.Vars.ContainsKey(p.Name)) p.Value = ctx.Vars[p.Name];
            return ctx;
        }

        // ---------------------------------------------------------------- DDL
        void Ddl(string sql, List<Tok> t, Ctx ctx)
        {
            int i = t.Count > 2 && t[1].Is("OR") ? 3 : 1; string kind = t[i].Upper, verb = t[0].Upper;
            if (verb == "TRUNCATE") { Query("DELETE FROM " + Lexer.Text(sql, t, 2, t.Count), ctx); return; }
            if (verb == "ALTER" && t[i].Is("PROC", "PROCEDURE", "FUNCTION", "VIEW"))
            {
                string n = Rewrite.BareName(NameAt(sql, t, i + 1)), q = n.Replace("'", "''");
                if (Rows("SELECT name FROM __procs WHERE name = '" + q + "' UNION SELECT name FROM sqlite_master WHERE type = 'view' AND name = '" + q + "' COLLATE NOCASE").Count == 0) throw new SqlError("Invalid object name '" + n + "'.", 208);
            }
            // CREATE PROCEDURE or FUNCTION silently replaces an existing one of the same name; SQL
            // Server raises error 2714.
            if ((verb == "CREATE" || verb == "ALTER") && (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION"))
            {
                string n = Rewrite.BareName(NameAt(sql, t, i + 1));
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "INSERT OR REPLACE INTO __procs(name, body) VALUES (@n, @b)"; funcs.Clear();
                    cmd.Parameters.Add(new SqliteParameter("@n", n)); cmd.Parameters.Add(new SqliteParameter("@b", sql)); cmd.ExecuteNonQuery();
                }
                return;
            }
            if (verb == "CREATE" && kind == "TABLE") { Schema.CreateTable(cn, sql, t, this); return; }
            if (verb == "ALTER" && kind == "TABLE") { Schema.AlterTable(cn, sql, t, this); return; }
            if (verb == "DROP" && (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION"))
            {
                foreach (var p in Lexer.SplitCommas(t, i + 1, t.Count))
                    using (var cmd = cn.CreateCommand())
                    { cmd.CommandText = "DELETE FROM __procs WHERE name = @n"; funcs.Clear(); cmd.Parameters.Add(new SqliteParameter("@n", Rewrite.BareName(Lexer.Text(sql, t, p[0], p[1])))); cmd.ExecuteNonQuery(); }
                return;
            }
            try
            {
                if (verb == "DROP" && (kind == "TABLE" || kind == "VIEW"))
                { Exec(cn, Rewrite.Run("DROP " + kind + " IF EXISTS " + Lexer.Text(sql, t, i + 1, t.Count).Replace("IF EXISTS", ""), this)); return; }
                if ((verb == "CREATE" || verb == "ALTER") && kind == "VIEW")
                {
                    string n = Rewrite.BareName(NameAt(sql, t, i + 1)); int asAt = t.FindIndex(x => x.Depth == 0 && x.Is("AS"));
                    Exec(cn, "DROP VIEW IF EXISTS \"" + n + "\"");
                    int b = asAt + 1, e = t.Count; while (t[e - 1].Text == ";") e--;
                    if (t[b].Text == "(" && Lexer.Close(t, b) == e - 1) { b++; e--; }
                    Exec(cn, "CREATE VIEW \"" + n + "\" AS " + Rewrite.Run(Lexer.Text(sql, t, b, e), this)); return;
                }
                if (verb == "CREATE" && t.Skip(1).TakeWhile(x => !x.Is("ON")).Any(x => x.Is("INDEX")))
                {
                    int on = t.FindIndex(x => x.Is("ON")), ix = t.FindIndex(x => x.Is("INDEX")), c = Lexer.Close(t, on + 2);
                    // IF NOT EXISTS means a duplicate index name is accepted without effect. SQL
                    // Server raises an error instead.
                    Exec(cn, "CREATE " + (t[1].Is("UNIQUE") ? "UNIQUE " : "") + "INDEX IF NOT EXISTS \"" + t[ix + 1].Name + "\" ON " + Rewrite.Run(Lexer.Text(sql, t, on + 1, c + 1), this));
                    return;
                }
            }
            catch (Exception e) { Log.Write("accepted without effect (" + e.Message.Replace("\n", " ") + "): " + Short(sql)); return; }
            // Triggers, GRANT, DENY, REVOKE, DBCC and any other DDL not handled above are logged
            // and otherwise ignored; triggers never fire.
            Log.Write("accepted without effect: " + Short(sql));
        }

        static string NameAt(string sql, List<Tok> t, int i)
        {
            int s = i; while (i + 1 < t.Count && t[i + 1].Text == ".") i += 2;
            return Lexer.Text(sql, t, s, i + 1);
        }
    }
}
