// 替身 SQL Server 的 T-SQL 执行: 把本系统发送的 T-SQL 翻译为 SQLite 并执行, 结果按 SQL Server 的类型返回
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public class TSql : IDisposable
    {
        public class Column { public string Name; public ColKind Kind; public int Scale; }

        /// <summary>一条语句的结果: 结果集 (Columns 非空时), 影响行数 (-1 为不计), 或错误</summary>
        public class Result
        {
            public Column[] Columns;
            public List<object[]> Rows = new List<object[]>();
            public long Count = -1;
            public ushort Command;
            public string Error;
            public int ErrorNumber = 50000;
        }

        private readonly SQLiteConnection conn;

        public TSql(string database)
        {
            string file = Path.Combine(Program.DataDir, database + ".db3");
            conn = new SQLiteConnection("Data Source=" + file + ";Default Timeout=30");
            conn.Open();
        }

        public void Dispose() { conn.Dispose(); }

        public static void RegisterFunctions()
        {
            SQLiteFunction.RegisterFunction(typeof(GetDateFunction));
            SQLiteFunction.RegisterFunction(typeof(DateFunction));
            SQLiteFunction.RegisterFunction(typeof(ConvertFunction));
        }

        public List<Result> Execute(string batch, Dictionary<string, object> pars)
        {
            var results = new List<Result>();
            foreach (string stmt in Split(batch))
            {
                var res = Run(stmt, pars);
                results.Add(res);
                if (res.Error != null) break;
            }
            return results;
        }

        #region 语句拆分与翻译

        private static readonly Regex Tokens = new Regex(@"'(?:[^']|'')*'|--[^\n]*|/\*.*?\*/|\w+|@@?\w+|\S", RegexOptions.Singleline);
        private static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "insert", "update", "delete", "select", "create", "drop", "alter", "set" };

        /// <summary>把批次拆成语句: 分号, 或顶层的语句关键字 (T-SQL 可不写分号); begin/end 块标记去掉</summary>
        public static List<string> Split(string batch)
        {
            var list = new List<string>();
            var cur = new StringBuilder();
            string first = null, prev = null;
            int depth = 0, caseDepth = 0;
            bool sawValues = false;
            Action flush = () =>
            {
                if (cur.ToString().Trim() != "") list.Add(cur.ToString().Trim());
                cur.Clear(); first = null; sawValues = false;
            };
            int pos = 0;
            foreach (Match m in Tokens.Matches(batch))
            {
                string gap = batch.Substring(pos, m.Index - pos);
                pos = m.Index + m.Length;
                string t = m.Value, lower = t.ToLowerInvariant();
                if (t.StartsWith("--") || t.StartsWith("/*")) { cur.Append(' '); continue; }
                if (t == "(") depth++;
                else if (t == ")") depth--;
                if (depth == 0 && t == ";") { flush(); prev = null; continue; }
                if (depth == 0 && lower == "case") caseDepth++;
                if (depth == 0 && (lower == "begin" || lower == "end") && !(lower == "end" && caseDepth > 0))
                {
                    if (lower == "begin") flush();
                    prev = null;
                    continue;
                }
                if (depth == 0 && lower == "end") caseDepth--;
                if (lower == "values") sawValues = true;
                if (depth == 0 && StatementWords.Contains(t) && first != null)
                {
                    bool split = true;
                    string p = (prev ?? "").ToLowerInvariant();
                    if (lower == "select" && (p == "union" || p == "all" || p == "except" || p == "intersect" || (first == "insert" && !sawValues))) split = false;
                    if (lower == "set" && first == "update") split = false;
                    if (split) flush();
                }
                if (first == null) first = lower;
                cur.Append(gap).Append(t);
                prev = t;
            }
            flush();
            return list;
        }

        private static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'");

        /// <summary>只在字符串常量之外替换</summary>
        private static string OutsideLiterals(string sql, Func<string, string> f)
        {
            var sb = new StringBuilder();
            int pos = 0;
            foreach (Match m in Literal.Matches(sql))
            {
                sb.Append(f(sql.Substring(pos, m.Index - pos))).Append(m.Value);
                pos = m.Index + m.Length;
            }
            return sb.Append(f(sql.Substring(pos))).ToString();
        }

        private const RegexOptions I = RegexOptions.IgnoreCase;

        public static string Translate(string stmt)
        {
            string limit = null;
            bool create = Regex.IsMatch(stmt, @"^\s*create\s+table\b", I);
            string sql = OutsideLiterals(stmt, code =>
            {
                code = Regex.Replace(code, @"@@identity|scope_identity\s*\(\s*\)", "last_insert_rowid()", I);
                code = Regex.Replace(code, @"\bgetdate\s*\(\s*\)", "lis_getdate()", I);
                code = Regex.Replace(code, @"\bconvert\s*\(\s*(\w+(?:\s*\(\s*(?:\d+|max)\s*(?:,\s*\d+\s*)?\))?)\s*,", "lis_convert('$1',", I);
                code = Regex.Replace(code, @"\bisnull\s*\(", "ifnull(", I);
                code = Regex.Replace(code, @"\bmaster\s*\.\s*(?:dbo)?\s*\.\s*sysprocesses\b", "temp.lis_sysprocesses", I);
                code = Regex.Replace(code, @"^(\s*select\s+(?:distinct\s+)?)top\s*\(?\s*(\d+)\s*\)?", m => { limit = m.Groups[2].Value; return m.Groups[1].Value; }, I);
                if (create)
                {
                    code = Regex.Replace(code, @"\b(?:int|bigint)\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(?:\s+not\s+null)?(?:\s+primary\s+key)?", "INTEGER PRIMARY KEY AUTOINCREMENT", I);
                    code = Regex.Replace(code, @"\(\s*max\s*\)", "", I);
                    code = Regex.Replace(code, @"\b(?:n?varchar|n?char|n?text)\b(?:\s*\(\s*\d+\s*\))?", "$0 COLLATE NOCASE", I);
                }
                return code;
            });
            return limit == null ? sql : sql + " limit " + limit;
        }

        #endregion

        private Result Run(string stmt, Dictionary<string, object> pars)
        {
            var res = new Result();
            string word = Regex.Match(stmt, @"^\s*(\w+)").Groups[1].Value.ToLowerInvariant();
            res.Command = (ushort)(word == "select" ? 0xC1 : word == "insert" ? 0xC3 : word == "delete" ? 0xC4 : word == "update" ? 0xC5 : 0);
            if (word == "set") return res; // SET NOCOUNT 等会话选项
            try
            {
                string sql = Translate(stmt);
                if (sql.IndexOf("lis_sysprocesses", StringComparison.OrdinalIgnoreCase) >= 0) FillSysProcesses();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    if (pars != null)
                        foreach (var kv in pars)
                            if (Regex.IsMatch(sql, Regex.Escape(kv.Key) + @"\b", I))
                                cmd.Parameters.AddWithValue(kv.Key, Bind(kv.Value));
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.FieldCount > 0)
                        {
                            while (reader.Read())
                            {
                                var row = new object[reader.FieldCount];
                                for (int i = 0; i < row.Length; i++)
                                {
                                    try { row[i] = reader.GetValue(i); }
                                    catch (Exception) { row[i] = DBNull.Value; }
                                }
                                res.Rows.Add(row);
                            }
                            res.Columns = new Column[reader.FieldCount];
                            for (int i = 0; i < reader.FieldCount; i++)
                                res.Columns[i] = Describe(reader.GetName(i), reader.GetDataTypeName(i), res.Rows.Select(r => r[i]));
                            res.Count = res.Rows.Count;
                        }
                        else if (res.Command != 0)
                            res.Count = Math.Max(0, reader.RecordsAffected);
                    }
                }
                if (word == "create") AddDateTriggers(stmt);
            }
            catch (SQLiteException ex)
            {
                res.Error = ex.Message.Replace("\r\n", " ") + " (" + stmt + ")";
                res.ErrorNumber = 102;
            }
            return res;
        }

        private static object Bind(object v)
        {
            if (v is DateTime) return FormatDate((DateTime)v);
            if (v is decimal) return (double)(decimal)v;
            if (v is bool) return (bool)v ? 1L : 0L;
            return v;
        }

        private static Column Describe(string name, string decl, IEnumerable<object> values)
        {
            var c = new Column { Name = name, Kind = ColKind.Text };
            decl = (decl ?? "").ToLowerInvariant();
            object sample = values.FirstOrDefault(v => v != null && !(v is DBNull));
            if (decl.Contains("int"))
                c.Kind = decl.Contains("bigint") ? ColKind.BigInt : ColKind.Int;
            else if (decl.Contains("bit")) c.Kind = ColKind.Bit;
            else if (decl.Contains("float") || decl.Contains("real") || decl.Contains("double")) c.Kind = ColKind.Float;
            else if (decl.Contains("money")) { c.Kind = ColKind.Decimal; c.Scale = 4; }
            else if (decl.Contains("decimal") || decl.Contains("numeric"))
            {
                c.Kind = ColKind.Decimal;
                var m = Regex.Match(decl, @",\s*(\d+)");
                c.Scale = m.Success ? int.Parse(m.Groups[1].Value) : 0;
            }
            else if (decl.Contains("date") || decl.Contains("time")) c.Kind = ColKind.DateTime;
            else if (decl.Contains("image") || decl.Contains("binary") || decl.Contains("blob")) c.Kind = ColKind.Binary;
            else if (decl == "" && sample != null)
            {
                if (sample is long || sample is int) c.Kind = ColKind.Int;
                else if (sample is double) c.Kind = ColKind.Float;
                else if (sample is byte[]) c.Kind = ColKind.Binary;
            }
            if (c.Kind == ColKind.Int && values.Any(v => v is long && ((long)v > int.MaxValue || (long)v < int.MinValue)))
                c.Kind = ColKind.BigInt;
            return c;
        }

        /// <summary>datetime 列: 写入的任何日期文本统一存为 yyyy-MM-dd HH:mm:ss.fff, 比较与排序按日期进行</summary>
        private void AddDateTriggers(string stmt)
        {
            string table = Regex.Match(stmt, @"create\s+table\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?", I).Groups[1].Value;
            var cols = new List<string>();
            using (var cmd = new SQLiteCommand("PRAGMA table_info(" + table + ")", conn))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    if (Regex.IsMatch(r["type"].ToString(), "date|time", I)) cols.Add(r["name"].ToString());
            foreach (string col in cols)
            {
                string set = "UPDATE " + table + " SET " + col + " = lis_dt(" + col + ") WHERE rowid = NEW.rowid;";
                using (var cmd = new SQLiteCommand(
                    "CREATE TRIGGER " + table + "_" + col + "_ins AFTER INSERT ON " + table + " BEGIN " + set + " END;" +
                    "CREATE TRIGGER " + table + "_" + col + "_upd AFTER UPDATE OF " + col + " ON " + table + " BEGIN " + set + " END;", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        private void FillSysProcesses()
        {
            var sb = new StringBuilder("CREATE TEMP TABLE IF NOT EXISTS lis_sysprocesses(spid int, hostname varchar(128), program_name varchar(128), dbname varchar(128)); DELETE FROM temp.lis_sysprocesses;");
            using (var cmd = new SQLiteCommand(conn))
            {
                lock (Program.Sessions)
                    for (int i = 0; i < Program.Sessions.Count; i++)
                    {
                        var s = Program.Sessions[i];
                        sb.Append("INSERT INTO temp.lis_sysprocesses VALUES(" + s.Spid + ",@h" + i + ",@a" + i + ",@d" + i + ");");
                        cmd.Parameters.AddWithValue("@h" + i, s.HostName);
                        cmd.Parameters.AddWithValue("@a" + i, s.AppName);
                        cmd.Parameters.AddWithValue("@d" + i, s.Database);
                    }
                cmd.CommandText = sb.ToString();
                cmd.ExecuteNonQuery();
            }
        }

        #region 值的转换

        public static string FormatDate(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); }

        private static readonly CultureInfo[] Cultures = { CultureInfo.InvariantCulture, new CultureInfo("zh-CN"), CultureInfo.CurrentCulture };

        /// <summary>SqlClient 的使用者写出的日期文本, 任何常见格式</summary>
        public static DateTime? ParseDate(string s)
        {
            DateTime d;
            s = s.Trim();
            if (s == "") return new DateTime(1900, 1, 1);
            if (DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            foreach (var c in Cultures)
                if (DateTime.TryParse(s, c, DateTimeStyles.None, out d)) return d;
            return null;
        }

        public static string AsText(object v)
        {
            if (v is DateTime) return FormatDate((DateTime)v);
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>数值 (文本按 SQL Server 的规则转换, 空串为 0)</summary>
        public static object Number(object v)
        {
            if (v is bool) return (bool)v ? 1 : 0;
            if (!(v is string)) return v;
            string s = ((string)v).Trim();
            if (s == "") return 0;
            return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        [SQLiteFunction(Name = "lis_getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class GetDateFunction : SQLiteFunction
        {
            public override object Invoke(object[] args) { return FormatDate(DateTime.Now); }
        }

        [SQLiteFunction(Name = "lis_dt", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class DateFunction : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return DBNull.Value;
                DateTime? d = ParseDate(AsText(args[0]));
                return d.HasValue ? FormatDate(d.Value) : args[0];
            }
        }

        /// <summary>convert(类型, 值[, 样式])</summary>
        [SQLiteFunction(Name = "lis_convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class ConvertFunction : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                object v = args[1];
                if (v == null || v is DBNull) return DBNull.Value;
                var m = Regex.Match(args[0].ToString().ToLowerInvariant(), @"^(\w+)(?:\s*\(\s*(\d+))?");
                string type = m.Groups[1].Value;
                int len = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 30;
                int style = args.Length > 2 && !(args[2] is DBNull) ? Convert.ToInt32(args[2]) : -1;
                if (type.Contains("char") || type.Contains("text"))
                {
                    string s = AsText(v);
                    DateTime? d = style >= 0 ? ParseDate(s) : null;
                    if (d.HasValue)
                    {
                        string fmt = style == 112 ? "yyyyMMdd" : style == 23 ? "yyyy-MM-dd" : style == 108 ? "HH:mm:ss" : style == 111 ? "yyyy/MM/dd" : style == 102 ? "yyyy.MM.dd" : "yyyy-MM-dd HH:mm:ss";
                        s = d.Value.ToString(fmt, CultureInfo.InvariantCulture);
                    }
                    return s.Length > len ? s.Substring(0, len) : s;
                }
                if (type.Contains("int")) return Convert.ToInt64(Math.Truncate(Convert.ToDecimal(Number(v), CultureInfo.InvariantCulture)));
                if (type.Contains("date")) { DateTime? d = ParseDate(AsText(v)); return d.HasValue ? FormatDate(d.Value) : v; }
                if (type == "float" || type == "real" || type == "decimal" || type == "numeric" || type.Contains("money"))
                    return Convert.ToDouble(Number(v), CultureInfo.InvariantCulture);
                return v;
            }
        }

        #endregion
    }
}
