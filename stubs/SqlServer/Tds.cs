// Stands in for SQL Server's network layer: TDS packets and the tokens of MS-TDS 7.4 that SqlClient reads and writes.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    sealed class TdsColumn
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DateTimeN = 0x6F, DecimalN = 0x6A, NVarChar = 0xE7;
        public string Name;
        public byte Type, Precision, Scale;
        public int Length;        // bytes; 0xFFFF for NVARCHAR(MAX)
        public bool Identity;
    }

    sealed class TdsWriter
    {
        static readonly byte[] Collation = { 0x15, 0x04, 0xD0, 0x00, 0x00 };   // Polish_CI_AS
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly MemoryStream buf = new MemoryStream();
        int mark;

        public void Byte(int b) { buf.WriteByte((byte)b); }
        public void Bytes(byte[] b) { buf.Write(b, 0, b.Length); }
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void Append(TdsWriter w) { w.buf.WriteTo(buf); }

        // Tokens whose USHORT length follows the token byte.
        void Begin(int token) { Byte(token); mark = (int)buf.Position; UShort(0); }
        void End() { long end = buf.Position; buf.Position = mark; UShort((int)(end - mark - 2)); buf.Position = end; }

        // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS, terminator
        public void PreLogin()
        {
            // The reply is always the same, whatever the client sends, while a real server answers
            // from its own settings and the client's request.
            byte[] head = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
            Bytes(head);
            Bytes(new byte[] { 12, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
        }

        public void LoginAck()
        {
            // Every client is told the same TDS version and server version, whatever its LOGIN7
            // asked for.
            Begin(0xAD); Byte(1); Bytes(new byte[] { 0x74, 0, 0, 4 }); BVarChar("Microsoft SQL Server"); Bytes(new byte[] { 12, 0, 0x07, 0xD0 }); End();
        }

        public void EnvChange(int type, string value, string old) { Begin(0xE3); Byte(type); BVarChar(value); BVarChar(old); End(); }
        public void EnvCollation() { Begin(0xE3); Byte(7); Byte(Collation.Length); Bytes(Collation); Byte(0); End(); }

        public void Error(int number, string message)
        {
            Begin(0xAA); Int(number); Byte(1); Byte(16);
            UShort(message.Length); Bytes(Encoding.Unicode.GetBytes(message));
            BVarChar("SqlServer"); BVarChar(""); Int(1); End();
        }

        // status: 0x01 more, 0x02 error, 0x10 count, 0x20 attention
        public void Done(int status, int command, long count) { Byte(0xFD); UShort(status); UShort(command); Long(count); }

        // Every column goes out nullable: SqlClient reads a non-nullable INTN, BITN, ... as the fixed-length INT4, BIT, ...
        public void ColMetadata(TdsColumn[] cols)
        {
            Byte(0x81); UShort(cols.Length);
            foreach (TdsColumn c in cols)
            {
                Int(0); UShort(c.Identity ? 0x11 : 0x01); Byte(c.Type);
                if (c.Type == TdsColumn.NVarChar) { UShort(c.Length); Bytes(Collation); }
                else if (c.Type == TdsColumn.DecimalN) { Byte(17); Byte(c.Precision); Byte(c.Scale); }
                else Byte(c.Length);
                BVarChar(c.Name);
            }
        }

        public void Row(TdsColumn[] cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Length; i++) Value(cols[i], values[i]);
        }

        void Value(TdsColumn c, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (c.Type == TdsColumn.NVarChar)
            {
                byte[] s = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, Inv));
                if (c.Length != 0xFFFF) { UShort(isNull ? 0xFFFF : s.Length); if (!isNull) Bytes(s); }
                else if (isNull) Long(-1);
                else { Long(s.Length); if (s.Length > 0) { Int(s.Length); Bytes(s); } Int(0); }
                return;
            }
            if (isNull) { Byte(0); return; }
            switch (c.Type)
            {
                case TdsColumn.IntN:
                    if (c.Length == 4) { Byte(4); Int(Convert.ToInt32(v, Inv)); } else { Byte(8); Long(Convert.ToInt64(v, Inv)); }
                    break;
                case TdsColumn.BitN: Byte(1); Byte(Convert.ToBoolean(v, Inv) ? 1 : 0); break;
                case TdsColumn.FltN: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v, Inv))); break;
                case TdsColumn.MoneyN:
                    long m = (long)Math.Round(Convert.ToDecimal(v, Inv) * 10000m);
                    Byte(8); Int((int)(m >> 32)); Int((int)m);
                    break;
                case TdsColumn.DateTimeN:
                    DateTime t = v is DateTime ? (DateTime)v : DateTime.ParseExact((string)v, new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, Inv, DateTimeStyles.None);
                    int days = (t.Date - Epoch).Days;
                    long ticks = (t.TimeOfDay.Ticks * 3 + 50000) / 100000;   // 1/300 s
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    Byte(8); Int(days); Int((int)ticks);
                    break;
                case TdsColumn.DecimalN:
                    SqlDecimal d = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(v, Inv)), c.Precision, c.Scale);
                    // Every decimal goes out at the 17-byte maximum with all four ints, and its
                    // metadata declares that length too, while a real server sends 5, 9, 13 or 17
                    // bytes according to precision.
                    Byte(17); Byte(d.IsPositive ? 1 : 0);
                    foreach (int x in d.Data) Int(x);
                    break;
            }
        }

        // Sends what was written as one message of packets no longer than packetSize.
        public void Send(Stream s, byte type, int packetSize)
        {
            byte[] data = buf.ToArray();
            buf.SetLength(0);
            int pos = 0, id = 1;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - pos);
                var p = new byte[n + 8];
                // Bytes 4 to 7, the SPID and window, stay zero in every packet, while a real
                // server puts its session id in the SPID.
                p[0] = type; p[1] = (byte)(pos + n == data.Length ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = (byte)id++;
                Array.Copy(data, pos, p, 8, n);
                s.Write(p, 0, p.Length);
                pos += n;
            } while (pos < data.Length);
        }
    }

    sealed class TdsReader
    {
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        readonly byte[] d;
        int p;

        TdsReader(byte[] data) { d = data; }

        // One client message (all its packets), or null at the end of the stream.
        public static byte[] ReadMessage(Stream s, out byte type)
        {
            var msg = new MemoryStream();
            var head = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFull(s, head)) return null;
                type = head[0];
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                if (!ReadFull(s, body)) return null;
                msg.Write(body, 0, body.Length);
                if ((head[1] & 1) != 0) return msg.ToArray();
            }
        }

        static bool ReadFull(Stream s, byte[] b)
        {
            for (int n = 0, r; n < b.Length; n += r)
                if ((r = s.Read(b, n, b.Length - n)) <= 0) return false;
            return true;
        }

        // A BULK LOAD message: COLMETADATA, ROW tokens, DONE.
        public static List<object[]> ReadBulk(byte[] data, out TdsColumn[] cols)
        {
            var r = new TdsReader(data);
            var rows = new List<object[]>();
            cols = null;
            while (r.p < data.Length)
            {
                byte token = r.d[r.p++];
                if (token == 0x81) cols = r.ColMetadata();
                else if (token == 0xD1)
                {
                    var row = new object[cols.Length];
                    for (int i = 0; i < cols.Length; i++) row[i] = r.Value(cols[i]);
                    rows.Add(row);
                }
                else break;
            }
            return rows;
        }

        int UShort() { p += 2; return BitConverter.ToUInt16(d, p - 2); }
        int Int() { p += 4; return BitConverter.ToInt32(d, p - 4); }

        TdsColumn[] ColMetadata()
        {
            var cols = new TdsColumn[UShort()];
            for (int i = 0; i < cols.Length; i++)
            {
                p += 6;   // user type, flags
                var c = new TdsColumn { Type = d[p++] };
                if (c.Type == TdsColumn.NVarChar) { c.Length = UShort(); p += 5; }
                else if (c.Type == TdsColumn.DecimalN) { c.Length = d[p++]; c.Precision = d[p++]; c.Scale = d[p++]; }
                else c.Length = d[p++];
                int n = d[p++] * 2;
                c.Name = Encoding.Unicode.GetString(d, p, n);
                p += n;
                cols[i] = c;
            }
            return cols;
        }

        object Value(TdsColumn c)
        {
            if (c.Type == TdsColumn.NVarChar)
            {
                if (c.Length == 0xFFFF)
                {
                    if (BitConverter.ToInt64(d, p) == -1) { p += 8; return DBNull.Value; }
                    p += 8;
                    var s = new MemoryStream();
                    for (int n; (n = Int()) != 0; p += n) s.Write(d, p, n);
                    return Encoding.Unicode.GetString(s.ToArray());
                }
                int len = UShort();
                if (len == 0xFFFF) return DBNull.Value;
                p += len;
                return Encoding.Unicode.GetString(d, p - len, len);
            }
            int l = d[p++], at = p;
            p += l;
            if (l == 0) return DBNull.Value;
            switch (c.Type)
            {
                case TdsColumn.IntN: return l == 1 ? d[at] : l == 2 ? BitConverter.ToInt16(d, at) : l == 4 ? BitConverter.ToInt32(d, at) : BitConverter.ToInt64(d, at);
                case TdsColumn.BitN: return d[at] != 0;
                case TdsColumn.FltN: return BitConverter.ToDouble(d, at);
                case TdsColumn.MoneyN: return ((long)BitConverter.ToInt32(d, at) << 32 | BitConverter.ToUInt32(d, at + 4)) / 10000m;
                case TdsColumn.DateTimeN:
                    return Epoch.AddDays(BitConverter.ToInt32(d, at)).AddTicks(BitConverter.ToUInt32(d, at + 4) * 100000L / 3);
                case TdsColumn.DecimalN:
                    var data = new int[4];
                    for (int i = 0; i < (l - 1) / 4; i++) data[i] = BitConverter.ToInt32(d, at + 1 + 4 * i);
                    return new SqlDecimal(c.Precision, c.Scale, d[at] == 1, data).Value;
            }
            throw new NotSupportedException("TDS type 0x" + c.Type.ToString("X2") + " in a bulk load");
        }
    }
}
