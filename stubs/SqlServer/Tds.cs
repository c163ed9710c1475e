// 替身 SQL Server 的 TDS 编码: 令牌的写入与 RPC 参数的读取
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStub
{
    public enum ColKind { Int, BigInt, Bit, Float, Decimal, DateTime, Binary, Text }

    public class TdsWriter
    {
        private readonly MemoryStream ms = new MemoryStream();
        public int Length { get { return (int)ms.Length; } }
        public byte[] ToArray() { return ms.ToArray(); }
        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var w = new TdsWriter();
            w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue);
            Byte(0xE3); UShort(w.Length); Bytes(w.ToArray());
        }

        // 排序规则 Chinese_PRC_CI_AS (LCID 0x0804)
        private static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        public void EnvChangeCollation()
        {
            Byte(0xE3); UShort(1 + 1 + Collation.Length + 1);
            Byte(7); Byte((byte)Collation.Length); Bytes(Collation); Byte(0);
        }

        public void Error(int number, string message)
        {
            var w = new TdsWriter();
            w.Int(number); w.Byte(1); w.Byte(16); w.USVarChar(message); w.BVarChar("LIS"); w.BVarChar(""); w.Int(1);
            Byte(0xAA); UShort(w.Length); Bytes(w.ToArray());
        }

        public void ResultSet(TSql.Result res)
        {
            Byte(0x81); UShort(res.Columns.Length);
            foreach (var c in res.Columns)
            {
                // Every column is announced as nullable and updateable with user type 0, and its
                // type is widened: integers to INTN, decimals to precision 38, text to
                // nvarchar(max) and binary to varbinary(max). SQL Server describes each column as
                // it was declared.
                Int(0); UShort(0x0001 | 0x0008); // nullable, updateable
                switch (c.Kind)
                {
                    case ColKind.Int: Byte(0x26); Byte(4); break;
                    case ColKind.BigInt: Byte(0x26); Byte(8); break;
                    case ColKind.Bit: Byte(0x68); Byte(1); break;
                    case ColKind.Float: Byte(0x6D); Byte(8); break;
                    case ColKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte((byte)c.Scale); break;
                    case ColKind.DateTime: Byte(0x6F); Byte(8); break;
                    case ColKind.Binary: Byte(0xA5); UShort(0xFFFF); break;
                    // All string columns carry the same fixed collation, whereas SQL Server sends
                    // each column's own collation.
                    default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
                }
                BVarChar(c.Name);
            }
            foreach (object[] row in res.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(res.Columns[i], row[i]);
            }
        }

        private void Value(TSql.Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Kind)
            {
                case ColKind.Int:
                case ColKind.BigInt:
                case ColKind.Bit:
                case ColKind.Float:
                case ColKind.DateTime:
                case ColKind.Decimal:
                    byte[] b = isNull ? null : Fixed(c, v);
                    if (b == null) { Byte(0); break; }
                    Byte((byte)b.Length); Bytes(b);
                    break;
                default:
                    if (isNull) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); break; }
                    byte[] data = v as byte[] ?? (c.Kind == ColKind.Binary ? Encoding.UTF8.GetBytes(TSql.AsText(v)) : Encoding.Unicode.GetBytes(TSql.AsText(v)));
                    Bytes(BitConverter.GetBytes((ulong)data.Length));
                    if (data.Length > 0) { Int(data.Length); Bytes(data); }
                    Int(0);
                    break;
            }
        }

        /// <summary>定长类型的值; 转换不了的值按 NULL 发送</summary>
        private static byte[] Fixed(TSql.Column c, object v)
        {
            try
            {
                switch (c.Kind)
                {
                    case ColKind.Int: return BitConverter.GetBytes(Convert.ToInt32(TSql.Number(v), CultureInfo.InvariantCulture));
                    case ColKind.BigInt: return BitConverter.GetBytes(Convert.ToInt64(TSql.Number(v), CultureInfo.InvariantCulture));
                    case ColKind.Bit: return new[] { (byte)(Convert.ToDouble(TSql.Number(v), CultureInfo.InvariantCulture) != 0 ? 1 : 0) };
                    case ColKind.Float: return BitConverter.GetBytes(Convert.ToDouble(TSql.Number(v), CultureInfo.InvariantCulture));
                    case ColKind.DateTime:
                        DateTime d = v is DateTime ? (DateTime)v : TSql.ParseDate(TSql.AsText(v)).Value;
                        TimeSpan t = d - new DateTime(1900, 1, 1);
                        byte[] r = new byte[8];
                        BitConverter.GetBytes((int)Math.Floor(t.TotalDays)).CopyTo(r, 0);
                        BitConverter.GetBytes((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)).CopyTo(r, 4);
                        return r;
                    case ColKind.Decimal:
                        decimal m = Math.Round(Convert.ToDecimal(TSql.Number(v), CultureInfo.InvariantCulture), c.Scale);
                        byte[] dec = new byte[17];
                        dec[0] = (byte)(m < 0 ? 0 : 1);
                        int[] bits = decimal.GetBits(Math.Abs(m) * (decimal)Math.Pow(10, c.Scale));
                        for (int i = 0; i < 3; i++) BitConverter.GetBytes(bits[i]).CopyTo(dec, 1 + i * 4);
                        return dec;
                }
            }
            catch (Exception) { }
            return null;
        }
    }

    /// <summary>读取 RPC 消息: 参数名与带类型的值</summary>
    public class TdsReader
    {
        private readonly byte[] m;
        private int p;
        public TdsReader(byte[] m, int start) { this.m = m; p = start; }
        public bool End { get { return p >= m.Length; } }
        public byte Byte() { return m[p++]; }
        public int UShort() { int v = BitConverter.ToUInt16(m, p); p += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(m, p); p += 4; return v; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(m, p, n * 2); p += n * 2; return s; }
        private byte[] Take(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(m, p, b, 0, n); p += n; return b; }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(m, p); p += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            int chunk;
            while ((chunk = Int()) != 0) ms.Write(Take(chunk), 0, chunk);
            return ms.ToArray();
        }

        /// <summary>TYPE_INFO 之后的值, 转为 .NET 值 (NULL 为 DBNull)</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD: // (n)var(char), binary
                    {
                        int max = UShort();
                        // The five collation bytes of a character parameter are skipped and never
                        // used.
                        if (type != 0xA5 && type != 0xAD) p += 5;
                        byte[] b;
                        if (max == 0xFFFF) b = Plp();
                        else { int len = UShort(); b = len == 0xFFFF ? null : Take(len); }
                        return Decode(type, b);
                    }
                case 0x63: case 0x23: case 0x22: // ntext, text, image
                    {
                        Int();
                        if (type != 0x22) p += 5;
                        int len = Int();
                        return Decode(type, len < 0 ? null : Take(len));
                    }
                case 0x6A: case 0x6C: // decimal, numeric
                    {
                        Byte(); Byte(); int scale = Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        bool pos = Byte() == 1;
                        byte[] mag = Take(len - 1);
                        var bits = new int[3];
                        for (int i = 0; i < 3 && i * 4 < mag.Length; i++) bits[i] = BitConverter.ToInt32(mag, i * 4);
                        return new decimal(bits[0], bits[1], bits[2], !pos, (byte)scale);
                    }
                case 0x28: { int len = Byte(); return len == 0 ? (object)DBNull.Value : Date(Take(3), 0); }
                case 0x2A: // datetime2
                    {
                        int scale = Byte(), len = Byte();
                        if (len == 0) return DBNull.Value;
                        byte[] b = Take(len);
                        long ticks = 0;
                        for (int i = len - 4; i >= 0; i--) ticks = (ticks << 8) | b[i];
                        for (int i = scale; i < 7; i++) ticks *= 10;
                        return Date(new[] { b[len - 3], b[len - 2], b[len - 1] }, ticks);
                    }
                case 0x24: { Byte(); int len = Byte(); return len == 0 ? (object)DBNull.Value : new Guid(Take(len)).ToString(); }
                default: // INTN, BITN, FLTN, MONEYN, DATETIMN 及定长类型
                    {
                        int len = FixedLength(type);
                        if (len < 0) { Byte(); len = Byte(); }
                        if (len == 0) return DBNull.Value;
                        byte[] b = Take(len);
                        switch (type)
                        {
                            case 0x68: case 0x32: return b[0] != 0;
                            case 0x6D: case 0x3E: case 0x3B: return len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x6E: case 0x3C: case 0x7A:
                                long money = len == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                                return money / 10000m;
                            case 0x6F: case 0x3D: case 0x3A:
                                if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                            default:
                                long v = 0;
                                for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[i];
                                if (len == 2) v = (short)v; else if (len == 4) v = (int)v;
                                return v;
                        }
                    }
            }
        }

        private static int FixedLength(byte type)
        {
            switch (type)
            {
                case 0x30: case 0x32: return 1;
                case 0x34: return 2;
                case 0x38: case 0x3B: case 0x3A: case 0x7A: return 4;
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: return 8;
                default: return -1;
            }
        }

        private static DateTime Date(byte[] d, long ticks)
        {
            int days = d[0] | (d[1] << 8) | (d[2] << 16);
            return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
        }

        private static object Decode(byte type, byte[] b)
        {
            if (b == null) return DBNull.Value;
            if (type == 0xA5 || type == 0xAD || type == 0x22) return b;
            // Single-byte text is decoded with Encoding.Default rather than with the code page of
            // the parameter's collation, which is what SQL Server uses.
            return type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.Default.GetString(b);
        }
    }
}
