// Stands in for the SQL Server instance: a TDS listener on 127.0.0.1 that runs each statement on SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Accepts TDS connections on the loopback address and answers each message by running its SQL
    /// on a SQLite file, which Start builds from two scripts in the program folder when the file is
    /// missing. Start must run before clients connect: it opens the database, then starts an accept
    /// thread that starts one thread per client. Batches and bulk loads share the database under
    /// one lock. An insert bulk statement in a batch names the table that the connection's next
    /// bulk-load message fills.
    /// </summary>
    public sealed class TdsServer : IDisposable
    {
        readonly string file;
        readonly object gate = new object();
        readonly List<TcpClient> clients = new List<TcpClient>();
        int port;
        TcpListener listener;
        SqliteConnection db;

        public TdsServer(string databaseFile, int port)
        {
            file = Path.GetFullPath(databaseFile);
            this.port = port;
        }

        public int Port { get { return port; } }

        public void Start()
        {
            bool create = !File.Exists(file);
            db = new SqliteConnection("Data Source=" + file);
            db.Open();
            if (create)
            {
                try
                {
                    string dir = AppDomain.CurrentDomain.BaseDirectory;
                    RunScript(Path.Combine(dir, "Kfpz.sql"));
                    RunScript(Path.Combine(dir, "host.sql"));
                }
                catch
                {
                    db.Dispose();
                    File.Delete(file);
                    throw;
                }
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (listener != null) listener.Stop();
            lock (clients) foreach (TcpClient c in clients) c.Close();
            lock (gate) if (db != null) db.Dispose();
        }

        void RunScript(string path)
        {
            using (SqliteTransaction tx = db.BeginTransaction())
            {
                foreach (string sql in SqlMapper.Map(File.ReadAllText(path)))
                {
                    try { using (var cmd = new SqliteCommand(sql, db, tx)) cmd.ExecuteNonQuery(); }
                    catch (SqliteException e) { throw new InvalidOperationException(Path.GetFileName(path) + ": " + Message(e) + " in: " + sql, e); }
                }
                tx.Commit();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            int packetSize = 4096;
            string bulkTable = null;
            try
            {
                Stream s = client.GetStream();
                byte type;
                for (byte[] m; (m = TdsReader.ReadMessage(s, out type)) != null; )
                {
                    var w = new TdsWriter();
                    switch (type)
                    {
                        case 0x12: w.PreLogin(); break;
                        case 0x10:
                            packetSize = BitConverter.ToInt32(m, 8);
                            string database = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), 2 * BitConverter.ToUInt16(m, 70));
                            w.EnvChange(1, database.Length > 0 ? database : "master", "master");
                            w.EnvCollation();
                            w.LoginAck();
                            w.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
                            w.Done(0, 0, 0);
                            break;
                        case 0x01:
                            int headers = BitConverter.ToInt32(m, 0);
                            bulkTable = Batch(w, Encoding.Unicode.GetString(m, headers, m.Length - headers));
                            break;
                        case 0x07: BulkLoad(w, bulkTable, m); break;
                        case 0x06: w.Done(0x20, 0, 0); break;
                        default: w.Error(50000, "TDS message type " + type + " is not supported"); w.Done(2, 0, 0); break;
                    }
                    w.Send(s, 4, packetSize);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        // Runs a SQL batch, stopping at the first failing statement; returns the table of an `insert bulk`, if any.
        string Batch(TdsWriter w, string text)
        {
            string bulk = null;
            lock (gate)
            {
                List<string> statements = SqlMapper.Map(text);
                if (statements.Count == 0) w.Done(0, 0, 0);
                for (int i = 0; i < statements.Count; i++)
                {
                    int more = i < statements.Count - 1 ? 1 : 0;
                    string target = SqlMapper.BulkTarget(statements[i]);
                    if (target != null) { bulk = target; w.Done(more, 0, 0); continue; }
                    var sw = new TdsWriter();
                    try { Execute(sw, statements[i], more); }
                    catch (Exception e) { w.Error(50000, Message(e)); w.Done(2, 0, 0); break; }
                    w.Append(sw);
                }
            }
            return bulk;
        }

        void Execute(TdsWriter w, string sql, int more)
        {
            using (var cmd = new SqliteCommand(sql, db))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                if (r.FieldCount == 0)
                {
                    r.Close();
                    bool counts = SqlMapper.CountsRows(sql);
                    w.Done(more | (counts ? 0x10 : 0), 0, counts ? r.RecordsAffected : 0);
                    return;
                }
                DataTable schema = null;
                try { schema = r.GetSchemaTable(); } catch (SqliteException) { }   // not for pragma functions
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    rows.Add(row);
                }
                var cols = new TdsColumn[r.FieldCount];
                for (int i = 0; i < cols.Length; i++)
                {
                    cols[i] = Column(r.GetDataTypeName(i), rows, i);
                    cols[i].Name = r.GetName(i);
                    cols[i].Identity = schema != null && (bool)schema.Rows[i]["IsAutoIncrement"];
                }
                w.ColMetadata(cols);
                foreach (object[] row in rows) w.Row(cols, row);
                w.Done(more | 0x10, 0xC1, rows.Count);
            }
        }

        // The TDS type of a result column: from the declared SQLite type, else from the values.
        static TdsColumn Column(string declared, List<object[]> rows, int i)
        {
            Match m = Regex.Match(declared.ToLowerInvariant(), @"^\s*(\w*)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
            int size;
            bool sized = int.TryParse(m.Groups[2].Value, out size);
            switch (m.Groups[1].Value)
            {
                // smallint and tinyint go out as 4-byte ints here, whereas SQL Server sends them
                // as 2 and 1 bytes.
                case "int": case "integer": case "smallint": case "tinyint": return new TdsColumn { Type = TdsColumn.IntN, Length = 4 };
                case "bigint": return new TdsColumn { Type = TdsColumn.IntN, Length = 8 };
                case "bit": return new TdsColumn { Type = TdsColumn.BitN, Length = 1 };
                // date goes out as an 8-byte datetime and smallmoney as 8-byte money, whereas SQL
                // Server has a separate date type and a 4-byte smallmoney.
                case "datetime": case "date": case "smalldatetime": return new TdsColumn { Type = TdsColumn.DateTimeN, Length = 8 };
                case "money": case "smallmoney": return new TdsColumn { Type = TdsColumn.MoneyN, Length = 8 };
                case "decimal": case "numeric":
                    return new TdsColumn { Type = TdsColumn.DecimalN, Length = 17, Precision = (byte)(sized ? size : 18), Scale = byte.Parse(m.Groups[3].Success ? m.Groups[3].Value : "0") };
                // All character types go out as nvarchar, whereas SQL Server sends char, varchar
                // and text as non-Unicode types.
                case "text": case "ntext": case "char": case "nchar": case "varchar": case "nvarchar":
                    return new TdsColumn { Type = TdsColumn.NVarChar, Length = sized && size <= 4000 ? 2 * size : 0xFFFF };
            }
            IEnumerable<object> values = rows.Select(row => row[i]).Where(v => !(v is DBNull));
            if (values.Any() && values.All(v => v is long))
                return new TdsColumn { Type = TdsColumn.IntN, Length = values.All(v => (long)v == (int)(long)v) ? 4 : 8 };
            if (values.Any() && values.All(v => v is long || v is double))
                return new TdsColumn { Type = TdsColumn.FltN, Length = 8 };
            return new TdsColumn { Type = TdsColumn.NVarChar, Length = values.All(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length <= 4000) ? 8000 : 0xFFFF };
        }

        void BulkLoad(TdsWriter w, string table, byte[] message)
        {
            lock (gate)
            {
                try
                {
                    TdsColumn[] cols;
                    List<object[]> rows = TdsReader.ReadBulk(message, out cols);
                    string sql = "INSERT INTO [" + table + "] (" + string.Join(", ", cols.Select(c => "[" + c.Name + "]"))
                        + ") VALUES (" + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")";
                    using (SqliteTransaction tx = db.BeginTransaction())
                    using (var cmd = new SqliteCommand(sql, db, tx))
                    {
                        foreach (object[] row in rows)
                        {
                            cmd.Parameters.Clear();
                            for (int i = 0; i < row.Length; i++)
                                cmd.Parameters.AddWithValue("@p" + i, row[i] is DateTime ? ((DateTime)row[i]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : row[i]);
                            cmd.ExecuteNonQuery();
                        }
                        tx.Commit();
                    }
                    w.Done(0x10, 0, rows.Count);
                }
                catch (Exception e) { w.Error(50000, Message(e)); w.Done(2, 0, 0); }
            }
        }

        // SQLite's own message, without Mono.Data.Sqlite's first line ("SQLite error").
        static string Message(Exception e)
        {
            return e is SqliteException ? e.Message.Substring(e.Message.IndexOf('\n') + 1) : e.Message;
        }
    }
}
