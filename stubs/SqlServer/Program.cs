// 替身: SQL Server. 在 127.0.0.1 的指定端口上讲 TDS 协议 (System.Data.SqlClient 所用的部分),
// 每个数据库 (Initial Catalog) 存为 SQLite 文件, T-SQL 由 TSql.cs 翻译后执行.
// 用法: SqlServerStub.exe [--port 1433] [--data 目录]          启动服务
//       SqlServerStub.exe [--data 目录] --run 数据库 脚本.sql   按 GO 分批执行脚本 (建库)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        public static string DataDir = ".";
        /// <summary>已登录的客户端 (master..sysprocesses)</summary>
        public static readonly List<Session> Sessions = new List<Session>();
        /// <summary>所有批次串行执行, SQLite 不会出现锁冲突</summary>
        public static readonly object DbLock = new object();

        public static int Main(string[] args)
        {
            int port = 1433;
            string runDb = null, runScript = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") DataDir = args[++i];
                else if (args[i] == "--run") { runDb = args[++i]; runScript = args[++i]; }
            }
            Directory.CreateDirectory(DataDir);
            TSql.RegisterFunctions();
            if (runScript != null)
            {
                var db = new TSql(runDb);
                string script = File.ReadAllText(runScript);
                foreach (string batch in System.Text.RegularExpressions.Regex.Split(script, @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                {
                    foreach (var r in db.Execute(batch, null))
                        if (r.Error != null) { Console.Error.WriteLine(r.Error); return 1; }
                }
                Console.WriteLine("ok: " + runScript + " -> " + runDb);
                return 0;
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + ", data in " + Path.GetFullPath(DataDir));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var t = new Thread(() => new Session(client).Run()) { IsBackground = true };
                t.Start();
            }
        }
    }

    /// <summary>一个客户端连接: TDS 消息的读写</summary>
    public class Session
    {
        private static int nextSpid = 51;
        private readonly TcpClient client;
        private readonly Stream stream;
        private int packetSize = 4096;
        public readonly int Spid = Interlocked.Increment(ref nextSpid);
        public string HostName = "", AppName = "", Database = "";
        private TSql db;

        public Session(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] msg = ReadMessage(out type);
                    if (msg == null) break;
                    switch (type)
                    {
                        case 0x12: SendPreLogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(Encoding.Unicode.GetString(msg, SkipHeaders(msg), msg.Length - SkipHeaders(msg)), null); break;
                        case 0x03: Rpc(msg); break;
                        default: Send(Done(0x0020 | 0, 0, 0)); break; // attention 与事务请求: 直接完成
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (Program.Sessions) Program.Sessions.Remove(this);
                db?.Dispose();
                client.Close();
            }
        }

        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            var ms = new MemoryStream();
            byte[] head = new byte[8];
            while (true)
            {
                if (!ReadFull(head, 8)) return null;
                type = head[0];
                int len = (head[2] << 8) | head[3];
                byte[] body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        private bool ReadFull(byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        /// <summary>以表格结果 (0x04) 分包发送</summary>
        private void Send(byte[] payload)
        {
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, payload.Length - off);
                byte[] pkt = new byte[n + 8];
                pkt[0] = 0x04;
                pkt[1] = (byte)(off + n >= payload.Length ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(Spid >> 8); pkt[5] = (byte)Spid;
                pkt[6] = id++;
                Buffer.BlockCopy(payload, off, pkt, 8, n);
                stream.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < payload.Length);
            stream.Flush();
        }

        private void SendPreLogin()
        {
            // VERSION, ENCRYPTION (不支持加密), INSTOPT, THREADID, MARS
            var w = new TdsWriter();
            byte[][] vals = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = vals.Length * 5 + 1;
            for (int i = 0; i < vals.Length; i++)
            {
                w.Byte((byte)i); w.Byte((byte)(off >> 8)); w.Byte((byte)off); w.Byte(0); w.Byte((byte)vals[i].Length);
                off += vals[i].Length;
            }
            w.Byte(0xFF);
            foreach (var v in vals) w.Bytes(v);
            Send(w.ToArray());
        }

        private static string LoginField(byte[] m, int at)
        {
            int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2);
            return Encoding.Unicode.GetString(m, off, len * 2);
        }

        private void Login(byte[] m)
        {
            int reqSize = BitConverter.ToInt32(m, 8);
            HostName = LoginField(m, 36);
            AppName = LoginField(m, 48);
            Database = LoginField(m, 68);
            if (Database == "") Database = "master";
            Console.WriteLine("login " + Spid + ": host " + HostName + ", application " + AppName + ", database " + Database);
            var w = new TdsWriter();
            try
            {
                db = new TSql(Database);
            }
            catch (Exception ex)
            {
                w.Error(4060, "Cannot open database \"" + Database + "\" requested by the login. " + ex.Message);
                w.Bytes(Done(0x0002, 0, 0));
                Send(w.ToArray());
                return;
            }
            if (reqSize >= 512 && reqSize <= 32767) packetSize = reqSize;
            w.EnvChange(1, Database, "master");
            w.EnvChangeCollation();
            w.EnvChange(4, packetSize.ToString(), "4096");
            // LOGINACK: TDS 7.4
            var ack = new TdsWriter();
            ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0, 0, 4 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 11, 0, 0, 0 });
            w.Byte(0xAD); w.UShort(ack.Length); w.Bytes(ack.ToArray());
            w.Bytes(Done(0, 0, 0));
            Send(w.ToArray());
            lock (Program.Sessions) Program.Sessions.Add(this);
        }

        private static int SkipHeaders(byte[] m)
        {
            return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
        }

        private void Rpc(byte[] m)
        {
            var r = new TdsReader(m, SkipHeaders(m));
            int nameLen = r.UShort();
            string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLen);
            r.UShort(); // option flags
            var pars = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string name = r.Chars(r.Byte());
                r.Byte(); // status
                pars.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || pars.Count == 0)
            {
                var w = new TdsWriter();
                w.Error(2812, "Could not find stored procedure '" + proc + "'.");
                w.Bytes(Done(0x0002, 0, 0));
                Send(w.ToArray());
                return;
            }
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < pars.Count; i++) values[pars[i].Key] = pars[i].Value;
            Batch(Convert.ToString(pars[0].Value), values);
        }

        private void Batch(string sql, Dictionary<string, object> pars)
        {
            var w = new TdsWriter();
            List<TSql.Result> results;
            lock (Program.DbLock) results = db.Execute(sql, pars);
            for (int i = 0; i < results.Count; i++)
            {
                var res = results[i];
                ushort more = (ushort)(i < results.Count - 1 ? 0x0001 : 0);
                if (res.Error != null)
                {
                    w.Error(res.ErrorNumber, res.Error);
                    w.Bytes(Done((ushort)(0x0002 | more), res.Command, 0));
                    continue;
                }
                if (res.Columns != null) w.ResultSet(res);
                w.Bytes(Done((ushort)(0x0010 | more), res.Command, res.Count));
            }
            if (results.Count == 0) w.Bytes(Done(0, 0, 0));
            Send(w.ToArray());
        }

        internal static byte[] Done(ushort status, ushort cmd, long count)
        {
            var w = new TdsWriter();
            w.Byte(0xFD); w.UShort(status); w.UShort(cmd); w.Bytes(BitConverter.GetBytes(count));
            return w.ToArray();
        }
    }
}
