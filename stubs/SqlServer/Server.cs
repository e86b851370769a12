// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite.
// This file: the server object (SQLite database, listener, SQL execution).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>Outcome of one statement: columns and rows for a query, else the count of changed rows.</summary>
    public sealed class StatementResult
    {
        public string[] Columns;
        public List<object[]> Rows;
        public int Count;
    }

    public sealed class Server : IDisposable
    {
        static readonly Regex ParamName = new Regex(@"[@:$][\p{L}\p{Mn}\p{Nd}_#$]+");
        readonly SqliteConnection db;
        readonly TcpListener listener;
        readonly object gate = new object();
        readonly List<TcpClient> clients = new List<TcpClient>();
        volatile bool stopped;

        static Server() { SqliteFunction.RegisterFunction(typeof(ConcatFunction)); }

        /// <summary>Creates the database from schema.sql when the file is missing, runs the given
        /// .sql files on it, and serves TDS on 127.0.0.1:port (0 picks a free port).</summary>
        public static Server Start(string dbFile, int port, params string[] sqlFiles)
        {
            return new Server(dbFile, port, sqlFiles ?? new string[0]);
        }

        Server(string dbFile, int port, string[] sqlFiles)
        {
            DbFile = Path.GetFullPath(dbFile);
            bool fresh = !File.Exists(DbFile);
            db = new SqliteConnection("Data Source=" + DbFile);
            try
            {
                db.Open();
                if (fresh) Execute(File.ReadAllText(FindSchema()));
                foreach (var f in sqlFiles) Execute(File.ReadAllText(f));
                // Listens only on the loopback address, unlike SQL Server, which can accept
                // connections on other network addresses.
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
            }
            catch
            {
                db.Dispose();
                if (fresh) File.Delete(DbFile);
                throw;
            }
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "tds-accept" }.Start();
        }

        public int Port { get; private set; }
        public string DbFile { get; private set; }

        /// <summary>Runs SQL text (one or more statements) on the database; returns the rows changed.</summary>
        public int Execute(string sql)
        {
            var results = new List<StatementResult>();
            Run(sql, null, results);
            int n = 0;
            foreach (var r in results) n += r.Count;
            return n;
        }

        public void Stop() { Dispose(); }

        public void Dispose()
        {
            if (stopped) return;
            stopped = true;
            listener.Stop();
            lock (clients) foreach (var c in clients) c.Close();
            lock (gate) db.Dispose();
        }

        void Accept()
        {
            while (!stopped)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch { return; }
                c.NoDelay = true;
                lock (clients) clients.Add(c);
                new Thread(() =>
                {
                    try { new TdsSession(this, c.GetStream()).Serve(); }
                    catch (Exception e) { if (!stopped) Console.Error.WriteLine("tds session: " + e.Message); }
                    finally { lock (clients) clients.Remove(c); c.Close(); }
                }) { IsBackground = true, Name = "tds-session" }.Start();
            }
        }

        /// <summary>Runs each statement of sql in turn, adding its outcome to results; throws at the
        /// first failing statement (results then hold the outcomes before it). Named arguments bind
        /// to the statement parameters of the same name (case-insensitive, prefix included).</summary>
        internal void Run(string sql, IDictionary<string, object> args, List<StatementResult> results)
        {
            // One lock serializes every statement from every session on the single SQLite
            // connection, unlike SQL Server, which runs the statements of different sessions
            // concurrently.
            lock (gate)
            {
                if (stopped) throw new ObjectDisposedException("Server");
                foreach (var text in Split(sql))
                    using (var cmd = new SqliteCommand(text, db))
                    {
                        if (args != null)
                        {
                            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            foreach (Match m in ParamName.Matches(text))
                            {
                                object v;
                                if (seen.Add(m.Value) && args.TryGetValue(m.Value, out v))
                                    cmd.Parameters.Add(new SqliteParameter(m.Value, v ?? DBNull.Value));
                            }
                        }
                        using (var r = cmd.ExecuteReader())
                        {
                            var res = new StatementResult();
                            if (r.FieldCount > 0)
                            {
                                res.Columns = new string[r.FieldCount];
                                for (int i = 0; i < res.Columns.Length; i++) res.Columns[i] = r.GetName(i) ?? "";
                                res.Rows = new List<object[]>();
                                while (r.Read())
                                {
                                    var row = new object[res.Columns.Length];
                                    for (int i = 0; i < row.Length; i++) row[i] = Plain(r.GetValue(i));
                                    res.Rows.Add(row);
                                }
                            }
                            else res.Count = Math.Max(0, r.RecordsAffected);
                            results.Add(res);
                        }
                    }
            }
        }

        /// <summary>Maps a reader value to null, long, double or string (dates as stored text).</summary>
        static object Plain(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is long || v is double || v is string) return v;
            if (v is int || v is short || v is byte || v is sbyte || v is uint || v is ushort) return Convert.ToInt64(v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is float || v is decimal) return Convert.ToDouble(v);
            // Date values come back as text, so clients receive strings rather than the datetime
            // values SQL Server sends.
            if (v is DateTime) return DateText((DateTime)v);
            var b = v as byte[];
            if (b != null) return BitConverter.ToString(b).Replace("-", "");
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static string DateText(DateTime d)
        {
            return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Splits SQL text at ';' outside literals, quoted names and comments; drops empty parts.</summary>
        static IEnumerable<string> Split(string sql)
        {
            int start = 0;
            bool code = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i], next = i + 1 < sql.Length ? sql[i + 1] : '\0';
                if (c == '-' && next == '-') { i = sql.IndexOf('\n', i); if (i < 0) i = sql.Length; }
                else if (c == '/' && next == '*') { i = sql.IndexOf("*/", i + 2, StringComparison.Ordinal); i = i < 0 ? sql.Length : i + 1; }
                else if (c == '\'' || c == '"' || c == '`' || c == '[')
                {
                    i = sql.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (i < 0) i = sql.Length;
                    code = true;
                }
                else if (c == ';')
                {
                    if (code) yield return sql.Substring(start, i - start);
                    start = i + 1;
                    code = false;
                }
                else if (!char.IsWhiteSpace(c)) code = true;
            }
            if (code) yield return sql.Substring(start);
        }

        static string FindSchema()
        {
            foreach (var from in new[] { Path.GetDirectoryName(typeof(Server).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
                for (var d = new DirectoryInfo(from); d != null; d = d.Parent)
                {
                    var f = Path.Combine(d.FullName, "src", "Database", "schema.sql");
                    if (File.Exists(f)) return f;
                }
            throw new FileNotFoundException("src/Database/schema.sql not found in any parent folder of the program");
        }
    }

    /// <summary>CONCAT(...) as in SQL Server: any number of arguments, NULL counts as ''.</summary>
    [SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
    public sealed class ConcatFunction : SqliteFunction
    {
        /// <summary>
        /// Accepts any number of arguments, including zero or one, unlike SQL Server, which rejects
        /// CONCAT with fewer than two.
        /// </summary>
        public override object Invoke(object[] args)
        {
            var sb = new StringBuilder();
            foreach (var a in args)
                if (a != null && !(a is DBNull))
                    sb.Append(a is double ? ((double)a).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(a, CultureInfo.InvariantCulture));
            return sb.ToString();
        }
    }
}
