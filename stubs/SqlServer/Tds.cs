/*
 * Serves one client connection over TDS. Run reads each whole message and hands it by packet type
 * to the prelogin, login, batch, RPC or transaction handler. Send then ships what those handlers
 * wrote into the shared buffer as one reply. Login opens the SQLite connection that later requests
 * run on, first creating the database file from its schema script under a lock shared by all
 * sessions.
 */
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

// One client connection: TDS packets in, statements run on this session's SQLite connection,
// token stream out ([MS-TDS]).
class Session
{
    static readonly object CreateLock = new();
    static int lastSpid = 50;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string schemaDir, dataDir;
    readonly MemoryStream buffer = new();
    readonly BinaryWriter w;
    readonly int spid = Interlocked.Increment(ref lastSpid);
    int packetSize = 4096;
    long transaction;
    SqliteConnection db;

    public Session(TcpClient client, string schemaDir, string dataDir)
    {
        this.client = client;
        stream = client.GetStream();
        this.schemaDir = schemaDir;
        this.dataDir = dataDir;
        w = new BinaryWriter(buffer, Encoding.Unicode);
    }

    public void Run()
    {
        try
        {
            for (var message = Read(out byte type); message != null; message = Read(out type))
            {
                // An attention (0x06) only gets its DONE acknowledgement: the request before it
                // has already run to the end, since the next message is read only after a reply is
                // sent, whereas SQL Server cancels the running request.
                if (type == 0x12) PreloginReply();
                else if (type == 0x10) { if (!Login(message)) break; }
                else if (type == 0x01) Execute(Text(message, Skip(message), message.Length - Skip(message)), new(), false);
                else if (type == 0x03) Rpc(message);
                else if (type == 0x0E) TransactionManager(message);
                else if (type == 0x06) Done(0xFD, 0x20, 0, 0);
                Send();
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("session: " + e); }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    // A whole message (it may span packets); null when the client has gone.
    byte[] Read(out byte type)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        while (true)
        {
            try { stream.ReadExactly(header); }
            catch (EndOfStreamException) { return null; }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
            if ((header[1] & 0x01) != 0) return message.ToArray();
        }
    }

    // Sends what the token writers put in the buffer as one reply message, split into packets.
    void Send()
    {
        var data = buffer.ToArray();
        buffer.SetLength(0);
        byte id = 1;
        for (int at = 0; at < data.Length; id++)
        {
            int n = Math.Min(packetSize - 8, data.Length - at);
            bool last = at + n == data.Length;
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[4] = (byte)(spid >> 8);
            packet[5] = (byte)spid;
            packet[6] = id;
            Array.Copy(data, at, packet, 8, n);
            stream.Write(packet);
            at += n;
        }
    }

    static int Skip(byte[] m) => BitConverter.ToInt32(m, 0); // ALL_HEADERS: its total length comes first
    static int U16(byte[] m, int at) => m[at] | m[at + 1] << 8;
    static string Text(byte[] m, int at, int bytes) => Encoding.Unicode.GetString(m, at, bytes);

    void PreloginReply()
    {
        // Options VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off); each: token, offset, length.
        byte[] options = { 0x00, 6, 0x01, 1, 0x02, 1, 0x04, 1 };
        byte[] values = { 11, 0, 0x08, 0x34, 0, 0, 0x02, 0x00, 0x00 };
        int offset = options.Length / 2 * 5 + 1;
        for (int i = 0; i < options.Length; i += 2)
        {
            w.Write(options[i]);
            w.Write((byte)(offset >> 8));
            w.Write((byte)offset);
            w.Write((byte)0);
            w.Write(options[i + 1]);
            offset += options[i + 1];
        }
        w.Write((byte)0xFF);
        w.Write(values);
    }

    bool Login(byte[] m)
    {
        // Credentials are never read, so any user name and password log in, unlike SQL Server,
        // which authenticates the login.
        int asked = BitConverter.ToInt32(m, 8);
        string database = Text(m, U16(m, 68), U16(m, 70) * 2);
        string path = Path.Combine(dataDir, database.ToLowerInvariant() + ".db");
        lock (CreateLock)
            if (database != "" && !File.Exists(path))
            {
                var script = Directory.GetFiles(schemaDir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), database + ".sql", StringComparison.OrdinalIgnoreCase));
                if (script != null) Create(path, script);
            }
        // An empty database name fails here instead of opening the login's default database as SQL
        // Server does.
        if (!File.Exists(path))
        {
            Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
            Done(0xFD, 0x02, 0, 0);
            Send();
            return false;
        }
        db = Sql.Open(path);
        EnvChange(1, BVarChar(database), BVarChar("master"));
        EnvChange(7, BVarByte(Collation), BVarByte());
        EnvChange(2, BVarChar("us_english"), BVarChar(""));
        var name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        w.Write((byte)(name.Length / 2));
        w.Write(name);
        w.Write(new byte[] { 11, 0, 0x08, 0x34 }); // version 11.0.2100
        if (asked >= 512 && asked <= 32767) EnvChange(4, BVarChar(asked.ToString(Inv)), BVarChar("4096"));
        Done(0xFD, 0, 0, 0);
        Send();
        if (asked >= 512 && asked <= 32767) packetSize = asked;
        return true;
    }

    // A new database: its schema script runs on a temporary file, which is then put in place.
    static void Create(string path, string script)
    {
        var temp = path + ".new";
        File.Delete(temp);
        using (var c = Sql.Open(temp))
        {
            foreach (var text in new[] { "PRAGMA journal_mode = WAL", "BEGIN" })
                Sql.Execute(c, Sql.Split(text)[0], null);
            Sql.RunScript(c, File.ReadAllText(script));
            Sql.Execute(c, Sql.Split("COMMIT")[0], null);
        }
        File.Move(temp, path);
    }

    // sp_executesql: statement, parameter declarations, then the parameters.
    void Rpc(byte[] m)
    {
        int at = Skip(m);
        // The procedure name or ID is skipped and every RPC is run as sp_executesql, whatever
        // procedure the client named.
        at += U16(m, at) == 0xFFFF ? 4 : 2 + U16(m, at) * 2;
        at += 2; // option flags
        var values = new List<(string Name, object Value)>();
        try
        {
            while (at < m.Length && m[at] != 0xFF && m[at] != 0x80)
            {
                string name = Text(m, at + 1, m[at] * 2).ToLowerInvariant();
                at += 1 + m[at] * 2 + 1; // name, status
                values.Add((name, Value(m, ref at)));
            }
        }
        catch (Exception e)
        {
            Error(50000, "Cannot read the request: " + e.Message);
            Done(0xFE, 0x02, 0, 0);
            return;
        }
        Execute((string)values[0].Value, values.Skip(2).ToList(), true);
    }

    // One parameter value (TYPE_INFO then the value), as a value SQLite takes.
    static object Value(byte[] m, ref int at)
    {
        byte type = m[at++];
        int len;
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
                len = m[at + 1];
                at += 2 + len;
                int v = at - len;
                if (len == 0) return null;
                if (type == 0x68) return m[v] != 0 ? 1L : 0L;
                if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(m, v) : BitConverter.ToDouble(m, v);
                if (type == 0x6F)
                    return Date(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, v)).AddMilliseconds(BitConverter.ToUInt32(m, v + 4) * 10 / 3.0));
                return len == 1 ? m[v] : len == 2 ? BitConverter.ToInt16(m, v) : len == 4 ? BitConverter.ToInt32(m, v) : BitConverter.ToInt64(m, v);
            case 0x2A: case 0x28: // DATETIME2N (scale, time, date), DATEN (date)
                int scale = type == 0x2A ? m[at++] : 0;
                len = m[at++];
                at += len;
                if (len == 0) return null;
                var time = new byte[8];
                Array.Copy(m, at - len, time, 0, len - 3);
                long days = m[at - 3] | m[at - 2] << 8 | m[at - 1] << 16;
                return Date(new DateTime(1, 1, 1).AddDays(days).AddTicks(BitConverter.ToInt64(time) * (long)Math.Pow(10, 7 - scale)));
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN: max length, precision, scale; sign and magnitude
                int places = m[at + 2];
                len = m[at + 3];
                at += 4 + len;
                if (len == 0) return null;
                var magnitude = new BigInteger(m.AsSpan(at - len + 1, len - 1), isUnsigned: true);
                return (double)magnitude / Math.Pow(10, places) * (m[at - len] == 1 ? 1 : -1);
            case 0xE7: case 0xEF: // NVARCHAR, NCHAR: max length, collation, then length (or PLP chunks)
                int max = U16(m, at);
                at += 7;
                if (max != 0xFFFF)
                {
                    len = U16(m, at);
                    at += 2 + (len == 0xFFFF ? 0 : len);
                    return len == 0xFFFF ? null : Text(m, at - len, len);
                }
                if (BitConverter.ToInt64(m, at) == -1) { at += 8; return null; }
                var text = new StringBuilder();
                for (at += 8; (len = BitConverter.ToInt32(m, at)) != 0; at += 4 + len) text.Append(Text(m, at + 4, len));
                at += 4;
                return text.ToString();
            case 0x63: // NTEXT: max length, collation, 4-byte length
                at += 9;
                len = BitConverter.ToInt32(m, at);
                at += 4 + Math.Max(len, 0);
                return len < 0 ? null : Text(m, at - len, len);
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    static string Date(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    void TransactionManager(byte[] m)
    {
        // Only begin (5), commit (7) and rollback (8) act; the isolation level and name sent with
        // begin are ignored, and any other request just gets a DONE.
        int request = U16(m, Skip(m));
        var descriptor = BitConverter.GetBytes(transaction);
        try
        {
            if (request == 5)
            {
                Sql.Execute(db, Sql.Split("BEGIN")[0], null);
                descriptor = BitConverter.GetBytes(++transaction);
                EnvChange(8, BVarByte(descriptor), BVarByte());
            }
            else if (request == 7 || request == 8)
            {
                Sql.Execute(db, Sql.Split(request == 7 ? "COMMIT" : "ROLLBACK")[0], null);
                EnvChange((byte)(request == 7 ? 9 : 10), BVarByte(), BVarByte(descriptor));
            }
            Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            Error(50000, e.Message);
            Done(0xFD, 0x02, 0, 0);
        }
    }

    // Runs each statement of a batch (or of sp_executesql) and writes its result and DONE.
    void Execute(string text, List<(string Name, object Value)> ps, bool rpc)
    {
        List<Sql.Stmt> statements;
        try { statements = Sql.Split(text); }
        catch (Exception e) { statements = null; Fail(text, e, rpc); }
        for (int i = 0; statements != null && i < statements.Count; i++)
        {
            var st = statements[i];
            Sql.Result result;
            long mark = buffer.Length;
            try
            {
                result = Sql.Execute(db, st, ps);
                if (result.Names != null) Rows(result);
            }
            catch (Exception e)
            {
                buffer.SetLength(mark);
                Fail(st.Text, e, rpc);
                return;
            }
            ushort command = st.Verb switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
            bool more = rpc || i < statements.Count - 1;
            Done(rpc ? (byte)0xFF : (byte)0xFD, (ushort)((more ? 0x01 : 0) | (command != 0 ? 0x10 : 0)), command, command != 0 ? result.Count : 0);
        }
        if (statements != null && rpc)
        {
            w.Write((byte)0x79); // RETURNSTATUS
            w.Write(0);
            Done(0xFE, 0, 0, 0);
        }
        else if (statements?.Count == 0) Done(0xFD, 0, 0, 0);
    }

    void Fail(string text, Exception e, bool rpc)
    {
        Console.Error.WriteLine("error: " + e.Message + "\n  in: " + text);
        // Every failure is reported as error 50000, class 16, with the exception's message,
        // instead of SQL Server's own error numbers.
        Error(50000, e.Message);
        Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
    }

    void Rows(Sql.Result r)
    {
        int n = r.Names.Length;
        var plp = new bool[n];
        w.Write((byte)0x81); // COLMETADATA
        w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            w.Write(0); // user type
            w.Write((ushort)0x0001); // nullable
            switch (r.Types[i])
            {
                case "int": w.Write(new byte[] { 0x26, 4 }); break;
                case "bigint": w.Write(new byte[] { 0x26, 8 }); break;
                case "float": w.Write(new byte[] { 0x6D, 8 }); break;
                case "bit": w.Write(new byte[] { 0x68, 1 }); break;
                case "datetime": w.Write(new byte[] { 0x6F, 8 }); break;
                case "numeric": w.Write(new byte[] { 0x6C, 17, 38, 0 }); break;
                default:
                    plp[i] = r.Rows.Any(row => row[i] is string s && s.Length > 4000);
                    w.Write((byte)0xE7);
                    w.Write((ushort)(plp[i] ? 0xFFFF : 8000));
                    w.Write(Collation);
                    break;
            }
            w.Write(BVarChar(r.Names[i]));
        }
        foreach (var row in r.Rows)
        {
            w.Write((byte)0xD1); // ROW
            for (int i = 0; i < n; i++) Write(r.Types[i], row[i], plp[i]);
        }
    }

    void Write(string type, object v, bool plp)
    {
        if (v is DBNull)
        {
            if (type != "nvarchar") w.Write((byte)0);
            else if (plp) w.Write(ulong.MaxValue);
            else w.Write((ushort)0xFFFF);
            return;
        }
        long whole = v switch { long l => l, double d => (long)d, string s when type != "nvarchar" && type != "datetime" && type != "float" => long.Parse(s, Inv), _ => 0 };
        switch (type)
        {
            case "int": w.Write((byte)4); w.Write((int)whole); break;
            case "bigint": w.Write((byte)8); w.Write(whole); break;
            case "float": w.Write((byte)8); w.Write(Convert.ToDouble(v, Inv)); break;
            case "bit": w.Write((byte)1); w.Write((byte)(whole != 0 ? 1 : 0)); break;
            case "numeric": w.Write((byte)17); w.Write((byte)(whole >= 0 ? 1 : 0)); w.Write((ulong)Math.Abs(whole)); w.Write(0UL); break;
            case "datetime":
                var date = DateTime.Parse(Convert.ToString(v, Inv), Inv);
                w.Write((byte)8);
                w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                w.Write((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            default:
                var bytes = Encoding.Unicode.GetBytes(Convert.ToString(v, Inv));
                if (!plp) { w.Write((ushort)bytes.Length); w.Write(bytes); break; }
                w.Write((ulong)bytes.Length);
                if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                w.Write(0);
                break;
        }
    }

    void Done(byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    void Error(int number, string message)
    {
        var body = new MemoryStream();
        var b = new BinaryWriter(body, Encoding.Unicode);
        b.Write(number);
        b.Write((byte)1); // state
        b.Write((byte)16); // class
        b.Write((ushort)message.Length);
        b.Write(Encoding.Unicode.GetBytes(message));
        b.Write(BVarChar("sybevik"));
        b.Write(BVarChar(""));
        b.Write(1); // line
        w.Write((byte)0xAA);
        w.Write((ushort)body.Length);
        w.Write(body.ToArray());
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write(newValue);
        w.Write(oldValue);
    }

    static byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
    static byte[] BVarByte(params byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();
}
