// Stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the SQL on SQLite.
// This file: one client connection (packets, PRELOGIN, LOGIN7, SQLBatch, RPC sp_executesql, result tokens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    sealed class TdsSession
    {
        // Chinese_Taiwan_Stroke_CI_AS (LCID 0x0404, code page 950).
        static readonly byte[] Collation = { 0x04, 0x04, 0xD0, 0x00, 0x00 };
        readonly Server server;
        readonly Stream stream;
        int packetSize = 4096;

        public TdsSession(Server server, Stream stream)
        {
            this.server = server;
            this.stream = stream;
        }

        public void Serve()
        {
            byte type;
            byte[] msg;
            while ((msg = Receive(out type)) != null)
            {
                if (type == 0x12) PreLogin();
                else if (type == 0x10) Login(msg);
                else if (type == 0x01) Batch(msg);
                else if (type == 0x03) Rpc(msg);
                else
                {
                    var t = new Tokens();
                    // Other message types, such as transaction manager requests, get an error
                    // here, unlike SQL Server, which handles them; only attention gets a plain
                    // DONE.
                    if (type != 0x06) t.Error("unsupported TDS message type " + type);
                    t.Done((ushort)(type == 0x06 ? 0x20 : 0x02), 0, 0);
                    Send(t);
                }
            }
        }

        byte[] Receive(out byte type)
        {
            var all = new MemoryStream();
            var head = new byte[8];
            type = 0;
            while (true)
            {
                if (!Fill(head, 8)) return null;
                type = head[0];
                var body = new byte[((head[2] << 8) | head[3]) - 8];
                if (!Fill(body, body.Length)) return null;
                all.Write(body, 0, body.Length);
                if ((head[1] & 1) != 0) return all.ToArray();
            }
        }

        bool Fill(byte[] b, int n)
        {
            for (int o = 0, k; o < n; o += k)
                if ((k = stream.Read(b, o, n - o)) <= 0) return false;
            return true;
        }

        void Send(Tokens t)
        {
            var data = t.ToArray();
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                var pk = new byte[n + 8];
                pk[0] = 4;
                pk[1] = (byte)(off + n >= data.Length ? 1 : 0);
                pk[2] = (byte)((n + 8) >> 8);
                pk[3] = (byte)(n + 8);
                pk[6] = id++;
                Buffer.BlockCopy(data, off, pk, 8, n);
                stream.Write(pk, 0, pk.Length);
                off += n;
            } while (off < data.Length);
            stream.Flush();
        }

        void PreLogin()
        {
            // VERSION 14.0.1000, ENCRYPTION = NOT_SUP, INSTOPT = 0, THREADID, MARS = off
            var opts = new[] { new byte[] { 14, 0, 0x03, 0xE8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            // The prelogin reply reports encryption as not supported, unlike SQL Server, which can
            // negotiate TLS.
            var t = new Tokens();
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                t.Write((byte)i);
                t.Write(new[] { (byte)(off >> 8), (byte)off, (byte)0, (byte)opts[i].Length });
                off += opts[i].Length;
            }
            t.Write((byte)0xFF);
            foreach (var o in opts) t.Write(o);
            Send(t);
        }

        /// <summary>
        /// The user name and password are never read, so any login succeeds. Any database name is
        /// accepted, and all of them share one SQLite file, unlike SQL Server, which checks the
        /// credentials and the database.
        /// </summary>
        void Login(byte[] m)
        {
            int size = BitConverter.ToInt32(m, 8);
            int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
            string database = cch > 0 ? Encoding.Unicode.GetString(m, ib, cch * 2) : "master";
            if (size < 512 || size > 32767) size = 4096;
            var t = new Tokens();
            t.EnvChange(1, database, "master");
            t.Write((byte)0xE3);
            t.Write((ushort)8);
            t.Write((byte)7);
            t.Write((byte)5);
            // The collation is fixed, unlike SQL Server, where it follows the server and database
            // settings.
            t.Write(Collation);
            t.Write((byte)0);
            t.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            const string prog = "Microsoft SQL Server";
            t.Write((byte)0xAD);
            t.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            t.Write((byte)1);
            t.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
            t.BVarchar(prog);
            t.Write(new byte[] { 14, 0, 0x03, 0xE8 });
            t.Done(0, 0, 0);
            Send(t);
            packetSize = size;
        }

        void Batch(byte[] m)
        {
            int headers = BitConverter.ToInt32(m, 0);
            Respond(Encoding.Unicode.GetString(m, headers, m.Length - headers), null, false);
        }

        void Rpc(byte[] m)
        {
            var c = new Cursor { B = m, P = BitConverter.ToInt32(m, 0) };
            int nameLen = c.U16();
            int id = nameLen == 0xFFFF ? c.U16() : 0;
            string proc = id == 10 ? "sp_executesql" : id != 0 ? "procedure id " + id : c.Text(nameLen * 2);
            c.P += 2; // option flags
            string sql = null, error = null;
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            try
            {
                // Only sp_executesql is served; SQL Server's other system procedures fail here as
                // unknown.
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("Could not find stored procedure '" + proc + "'.");
                for (int i = 0; c.P < m.Length && m[c.P] < 0x80; i++)
                {
                    string name = c.Text(c.U8() * 2);
                    c.P++; // status flags
                    object v = c.Value();
                    // The second parameter, the declaration list, is read but dropped, so declared
                    // types are not applied, unlike SQL Server.
                    if (i == 0) sql = (string)v;
                    else if (i > 1) args[name.StartsWith("@") ? name : "@" + name] = v;
                }
                if (sql == null) throw new NotSupportedException("sp_executesql without a statement");
            }
            catch (Exception e) { error = e.Message; }
            Respond(error == null ? sql : null, args, true, error);
        }

        void Respond(string sql, IDictionary<string, object> args, bool rpc, string error = null)
        {
            var results = new List<StatementResult>();
            try { if (sql != null) server.Run(sql, args, results); }
            catch (Exception e) { error = e.Message.StartsWith("SQLite error\r\n") ? e.Message.Substring(14) : e.Message; }
            var t = new Tokens();
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            for (int i = 0; i < results.Count; i++)
            {
                var r = results[i];
                if (r.Columns != null) WriteRows(t, r);
                bool more = rpc || error != null || i < results.Count - 1;
                t.Done((ushort)(0x10 | (more ? 1 : 0)), (ushort)(r.Columns != null ? 0xC1 : 0xC3), r.Columns != null ? r.Rows.Count : r.Count, done);
            }
            if (error != null) t.Error(error);
            if (rpc)
            {
                t.Write((byte)0x79);
                t.Write(error != null ? 1 : 0);
                t.Done((ushort)(error != null ? 2 : 0), 0, 0, 0xFE);
            }
            else if (error != null) t.Done(2, 0, 0);
            else if (results.Count == 0) t.Done(0, 0, 0);
            Send(t);
        }

        // Column kinds: 0 = NVARCHAR(4000), 1 = BIGINT, 2 = FLOAT, 3 = NVARCHAR(MAX).
        static void WriteRows(Tokens t, StatementResult r)
        {
            // Each column is sent as BIGINT, FLOAT or NVARCHAR, picked from the values it holds,
            // unlike SQL Server, which sends the declared type, such as int, bit, decimal or
            // datetime; a column with only NULLs goes out as NVARCHAR(4000).
            int n = r.Columns.Length;
            var kinds = new byte[n];
            for (int c = 0; c < n; c++)
            {
                bool any = false, ints = true, nums = true, big = false;
                foreach (var row in r.Rows)
                {
                    var v = row[c];
                    if (v == null) continue;
                    any = true;
                    if (v is double) ints = false;
                    else if (!(v is long)) { ints = nums = false; big |= ((string)v).Length > 4000; }
                }
                kinds[c] = (byte)(!any ? 0 : ints ? 1 : nums ? 2 : big ? 3 : 0);
            }
            t.Write((byte)0x81);
            t.Write((ushort)n);
            for (int c = 0; c < n; c++)
            {
                t.Write(0u);          // user type
                t.Write((ushort)1);   // nullable
                if (kinds[c] == 1) t.Write(new byte[] { 0x26, 8 });
                else if (kinds[c] == 2) t.Write(new byte[] { 0x6D, 8 });
                else
                {
                    t.Write((byte)0xE7);
                    t.Write((ushort)(kinds[c] == 3 ? 0xFFFF : 8000));
                    t.Write(Collation);
                }
                var name = r.Columns[c];
                t.BVarchar(name.Length > 128 ? name.Substring(0, 128) : name);
            }
            foreach (var row in r.Rows)
            {
                t.Write((byte)0xD1);
                for (int c = 0; c < n; c++)
                {
                    var v = row[c];
                    if (kinds[c] == 1 || kinds[c] == 2)
                    {
                        t.Write((byte)(v == null ? 0 : 8));
                        if (v != null && kinds[c] == 1) t.Write((long)v);
                        else if (v != null) t.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                        continue;
                    }
                    var s = v == null ? null : v is double ? ((double)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                    var b = s == null ? null : Encoding.Unicode.GetBytes(s);
                    if (kinds[c] == 0)
                    {
                        t.Write((ushort)(b == null ? 0xFFFF : b.Length));
                        if (b != null) t.Write(b);
                    }
                    else if (b == null) t.Write(ulong.MaxValue);
                    else
                    {
                        t.Write((long)b.Length);
                        if (b.Length > 0) { t.Write(b.Length); t.Write(b); }
                        t.Write(0);
                    }
                }
            }
        }
    }

    /// <summary>Token stream writer (little-endian).</summary>
    sealed class Tokens : BinaryWriter
    {
        public Tokens() : base(new MemoryStream()) { }

        public byte[] ToArray() { Flush(); return ((MemoryStream)BaseStream).ToArray(); }

        public void BVarchar(string s)
        {
            Write((byte)s.Length);
            Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string now, string old)
        {
            Write((byte)0xE3);
            Write((ushort)(3 + 2 * (now.Length + old.Length)));
            Write(type);
            BVarchar(now);
            BVarchar(old);
        }

        public void Done(ushort status, ushort cmd, long count, byte token = 0xFD)
        {
            Write(token);
            Write(status);
            Write(cmd);
            Write(count);
        }

        public void Error(string msg)
        {
            if (msg.Length > 4000) msg = msg.Substring(0, 4000);
            const string srv = "sqlite";
            Write((byte)0xAA);
            Write((ushort)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + 4));
            // Every error goes out as number 50000, state 1 and severity 16, unlike SQL Server,
            // which sends the number, state and severity of the actual error.
            Write(50000);
            Write((byte)1);  // state
            Write((byte)16); // class
            Write((ushort)msg.Length);
            Write(Encoding.Unicode.GetBytes(msg));
            BVarchar(srv);
            BVarchar("");
            Write(1);        // line
        }
    }

    /// <summary>Reads RPC parameter data.</summary>
    sealed class Cursor
    {
        public byte[] B;
        public int P;

        public int U8() { return B[P++]; }
        public int U16() { P += 2; return BitConverter.ToUInt16(B, P - 2); }
        public int I32() { P += 4; return BitConverter.ToInt32(B, P - 4); }
        public long I64() { P += 8; return BitConverter.ToInt64(B, P - 8); }
        public string Text(int bytes) { P += bytes; return Encoding.Unicode.GetString(B, P - bytes, bytes); }

        /// <summary>Reads TYPE_INFO and value; returns null, long, double or string.</summary>
        public object Value()
        {
            int type = U8();
            if (type == 0x26 || type == 0x68 || type == 0x6D || type == 0x6F) // INTN, BITN, FLTN, DATETIMN
            {
                P++;
                int len = U8(), at = P;
                P += len;
                if (len == 0) return null;
                if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(B, at) : BitConverter.ToDouble(B, at);
                if (type == 0x6F)
                    return Server.DateText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(B, at))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(B, at + 4) * (10000000.0 / 300))));
                return len == 1 ? B[at] : len == 2 ? BitConverter.ToInt16(B, at) : len == 4 ? BitConverter.ToInt32(B, at) : BitConverter.ToInt64(B, at);
            }
            bool text = type == 0x63 || type == 0x23; // NTEXT, TEXT (the statement when over 4000 chars)
            // Parameters of other types, such as decimal, uniqueidentifier, datetime2 or
            // varbinary, throw here, unlike SQL Server, which accepts them.
            if (!text && type != 0xE7 && type != 0xA7 && type != 0xEF && type != 0xAF) // N/VARCHAR, N/CHAR
                throw new NotSupportedException("unsupported parameter type 0x" + type.ToString("X2"));
            int max = text ? I32() : U16();
            P += 5;
            var col = new byte[5];
            Buffer.BlockCopy(B, P - 5, col, 0, 5);
            byte[] data;
            if (text)
            {
                int len = I32();
                if (len == -1) return null;
                data = new byte[len];
                Buffer.BlockCopy(B, P, data, 0, len);
                P += len;
            }
            else if (max == 0xFFFF)
            {
                long total = I64();
                if (total == -1) return null;
                var ms = new MemoryStream();
                for (int k; (k = I32()) != 0; P += k) ms.Write(B, P, k);
                data = ms.ToArray();
            }
            else
            {
                int len = U16();
                if (len == 0xFFFF) return null;
                data = new byte[len];
                Buffer.BlockCopy(B, P, data, 0, len);
                P += len;
            }
            return type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(data) : CodePage(col).GetString(data);
        }

        static Encoding CodePage(byte[] col)
        {
            try
            {
                int lcid = col[0] | col[1] << 8 | (col[2] & 0x0F) << 16;
                return Encoding.GetEncoding(col[4] != 0 ? 1252 : CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage);
            }
            catch (Exception) { return Encoding.UTF8; }
        }
    }
}
