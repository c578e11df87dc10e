// Stand-in for SQL Server, which can't be had here. It speaks just enough TDS on 127.0.0.1 for
// Mono's SqlClient (pre-login without encryption, any login, SQL batches and sp_executesql calls
// with int and nvarchar parameters) and hands every statement to one shared in-memory SQLite
// connection. Every column comes back as nvarchar text. Start: mono SqlServer.exe PORT [file.sql ...]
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

namespace SqlServerStandIn
{
    public class TdsServer
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly Regex ChangesRows = new Regex(@"(^|;)\s*(insert|update|delete|replace)\b", RegexOptions.IgnoreCase);

        private readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        private readonly TcpListener listener;

        /// <summary>Listens on 127.0.0.1 at port; 0 takes a free port.</summary>
        public TdsServer(int port)
        {
            db.Open();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            TdsServer server = new TdsServer(int.Parse(args[0]));
            for (int i = 1; i < args.Length; i++)
            {
                server.RunFile(args[i]);
            }
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
            server.Serve();
        }

        public void RunFile(string path)
        {
            lock (db)
            {
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(path), db))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Serves connections on a background thread.</summary>
        public void Start()
        {
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Talk(client)) { IsBackground = true }.Start();
            }
        }

        private void Talk(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        switch (type)
                        {
                            case 0x12:
                                // PRELOGIN: version 16.0, ENCRYPTION = 0x02 (not supported).
                                WriteMessage(stream, new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x10, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02 });
                                break;
                            case 0x10:
                                // The reply ignores the login message and sends only the collation
                                // change. SQL Server, by contrast, also reports the database,
                                // language and packet size it settled on.
                                WriteMessage(stream, LoginAck());
                                break;
                            case 0x01:
                                WriteMessage(stream, Batch(message));
                                break;
                            case 0x03:
                                WriteMessage(stream, Rpc(message));
                                break;
                            case 0x06:
                                // Attention: acknowledge the cancel.
                                WriteMessage(stream, Tokens(w => Done(w, 0xFD, 0x0020, 0, 0)));
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                    // The client has gone.
                }
            }
        }

        /// <summary>Reads the packets of one message up to the one marked end of message.</summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                ReadFully(stream, header);
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                ReadFully(stream, body);
                data.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            type = header[0];
            return data.ToArray();
        }

        private static void ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
            }
        }

        /// <summary>Writes a tabular result message, split into packets.</summary>
        private static void WriteMessage(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                int length = size + 8;
                stream.Write(new byte[] { 0x04, (byte)(last ? 0x01 : 0x00), (byte)(length >> 8), (byte)length, 0, 0, packetId++, 0 }, 0, 8);
                stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
            stream.Flush();
        }

        private static byte[] Tokens(Action<BinaryWriter> write)
        {
            MemoryStream data = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(data, Encoding.Unicode))
            {
                write(w);
            }
            return data.ToArray();
        }

        private static byte[] LoginAck()
        {
            return Tokens(w =>
            {
                // ENVCHANGE: SQL collation.
                w.Write((byte)0xE3);
                w.Write((ushort)(3 + Collation.Length));
                w.Write((byte)0x07);
                w.Write((byte)Collation.Length);
                w.Write(Collation);
                w.Write((byte)0x00);
                // LOGINACK: T-SQL interface, TDS 7.4, program name and version.
                string name = "SqlServerStandIn";
                w.Write((byte)0xAD);
                w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
                w.Write((byte)0x01);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                WriteBVarChar(w, name);
                w.Write(new byte[] { 0x10, 0x00, 0x00, 0x00 });
                Done(w, 0xFD, 0, 0, 0);
            });
        }

        private byte[] Batch(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            SkipAllHeaders(r);
            // The SQL text reaches SQLite as sent, with no translation from T-SQL. Statements
            // using T-SQL-only forms such as SELECT TOP or GETDATE() fail here, unlike on SQL
            // Server.
            string sql = Encoding.Unicode.GetString(r.ReadBytes(message.Length - (int)r.BaseStream.Position));
            return Execute(sql, new Dictionary<string, object>(), false);
        }

        /// <summary>
        /// An RPC call: only sp_executesql (procedure id 10), whose first two parameters are the
        /// statement and its parameter declaration; the named ones follow.
        /// </summary>
        private byte[] Rpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            SkipAllHeaders(r);
            if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
            {
                return Error(new NotSupportedException("Only sp_executesql is supported."), true);
            }
            r.ReadUInt16();
            string sql = null;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            try
            {
                for (int i = 0; r.BaseStream.Position < message.Length; i++)
                {
                    string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                    r.ReadByte();
                    object value = ReadValue(r);
                    if (i == 0)
                    {
                        sql = (string)value;
                    }
                    else if (i > 1)
                    {
                        parameters[name] = value ?? DBNull.Value;
                    }
                }
            }
            catch (NotSupportedException e)
            {
                return Error(e, true);
            }
            return Execute(sql, parameters, true);
        }

        private static void SkipAllHeaders(BinaryReader r)
        {
            r.ReadBytes(r.ReadInt32() - 4);
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26:
                    // INTN: max length, then length and value.
                    r.ReadByte();
                    switch (r.ReadByte())
                    {
                        case 0: return null;
                        case 1: return (long)r.ReadByte();
                        case 2: return (long)r.ReadInt16();
                        case 4: return (long)r.ReadInt32();
                        default: return r.ReadInt64();
                    }
                case 0xE7:
                    // NVARCHAR: max length, collation, then length (0xFFFF is NULL) and UTF-16.
                    if (r.ReadUInt16() == 0xFFFF)
                    {
                        throw new NotSupportedException("nvarchar(max) parameters are not supported.");
                    }
                    r.ReadBytes(Collation.Length);
                    ushort length = r.ReadUInt16();
                    return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
                case 0x63:
                    // NTEXT: max length, collation, then length (-1 is NULL) and UTF-16.
                    r.ReadInt32();
                    r.ReadBytes(Collation.Length);
                    int textLength = r.ReadInt32();
                    return textLength < 0 ? null : Encoding.Unicode.GetString(r.ReadBytes(textLength));
                default:
                    throw new NotSupportedException("Parameters of TDS type 0x" + type.ToString("X2") + " are not supported.");
            }
        }

        /// <summary>
        /// Runs the SQL on SQLite: each result set goes back as text columns; the rows changed by
        /// INSERT, UPDATE and DELETE are counted, and a SQLite error goes back as an error.
        /// </summary>
        private byte[] Execute(string sql, Dictionary<string, object> parameters, bool rpc)
        {
            return Tokens(w =>
            {
                lock (db)
                {
                    try
                    {
                        long changesBefore = TotalChanges();
                        using (SqliteCommand cmd = new SqliteCommand(sql, db))
                        {
                            foreach (KeyValuePair<string, object> p in parameters)
                            {
                                cmd.Parameters.AddWithValue(p.Key, p.Value);
                            }
                            using (SqliteDataReader reader = cmd.ExecuteReader())
                            {
                                do
                                {
                                    if (reader.FieldCount > 0)
                                    {
                                        WriteResultSet(w, reader, rpc);
                                    }
                                } while (reader.NextResult());
                            }
                        }
                        bool counted = ChangesRows.IsMatch(sql);
                        // One row count covers the whole batch: it is the difference in
                        // total_changes, sent only when some statement starts with insert, update,
                        // delete or replace. SQL Server instead reports a count for each
                        // statement.
                        EndResponse(w, rpc, (ushort)(counted ? 0x0010 : 0), counted ? TotalChanges() - changesBefore : 0);
                    }
                    catch (SqliteException e)
                    {
                        w.Write(Error(e, rpc));
                    }
                }
            });
        }

        private long TotalChanges()
        {
            using (SqliteCommand cmd = new SqliteCommand("SELECT total_changes()", db))
            {
                return (long)cmd.ExecuteScalar();
            }
        }

        private static void WriteResultSet(BinaryWriter w, SqliteDataReader reader, bool rpc)
        {
            // COLMETADATA: every column as nullable nvarchar(4000).
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
                WriteBVarChar(w, reader.GetName(i));
            }
            long rows = 0;
            while (reader.Read())
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (reader.IsDBNull(i))
                    {
                        w.Write((ushort)0xFFFF);
                    }
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                }
                rows++;
            }
            // DONE (DONEINPROC in a call) with MORE and COUNT, for a SELECT.
            Done(w, (byte)(rpc ? 0xFF : 0xFD), 0x0011, 0xC1, rows);
        }

        private static byte[] Error(Exception e, bool rpc)
        {
            return Tokens(w =>
            {
                w.Write((byte)0xAA);
                string server = "SqlServerStandIn";
                w.Write((ushort)(4 + 1 + 1 + 2 + e.Message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
                w.Write(50000);
                w.Write((byte)1);
                w.Write((byte)16);
                w.Write((ushort)e.Message.Length);
                w.Write(Encoding.Unicode.GetBytes(e.Message));
                WriteBVarChar(w, server);
                WriteBVarChar(w, "");
                w.Write(1);
                EndResponse(w, rpc, 0x0002, 0);
            });
        }

        /// <summary>The last token: DONE for a batch; RETURNSTATUS and DONEPROC for a call.</summary>
        private static void EndResponse(BinaryWriter w, bool rpc, ushort status, long count)
        {
            if (rpc)
            {
                w.Write((byte)0x79);
                w.Write(0);
            }
            Done(w, (byte)(rpc ? 0xFE : 0xFD), status, 0, count);
        }

        private static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        private static void WriteBVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
