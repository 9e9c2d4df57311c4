// Stand-in for the SQL Server that TestReaderConnection and OtherDataBaseConection query (not a real
// SQL Server): it speaks just enough TDS 7.4 for Mono's System.Data.SqlClient (pre-login without
// encryption, login, sp_executesql requests, result rows) and answers from a table file by
// evaluating each statement's WHERE on the parameter values.
// Usage: TdsServer.exe <port> <table file>   (listens on 127.0.0.1 only)
// Table file lines: "login <name> <password>", "database <name> [<login>,...]" (logins that may
// open it), "table <name> <col>;<col>...", "row <table> <value>;<value>...".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Dictionary<string, string> Logins = new Dictionary<string, string>();
    static readonly Dictionary<string, string[]> Databases = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    static readonly Dictionary<string, List<string[]>> Tables = new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);

    static void Main(string[] args)
    {
        foreach (var line in File.ReadAllLines(args[1]).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
        {
            var part = line.Split(new[] { ' ' }, 3);
            var rest = part.Length > 2 ? part[2] : "";
            switch (part[0])
            {
                case "login": Logins[part[1]] = rest; break;
                case "database": Databases[part[1]] = rest.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); break;
                case "table": Tables[part[1]] = new List<string[]> { rest.Split(';') }; break;
                case "row": Tables[part[1]].Add(rest.Split(';')); break;
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine($"TDS stand-in listening on 127.0.0.1,{args[0]}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => { using (client) try { Serve(client.GetStream()); } catch (IOException) { } }) { IsBackground = true }.Start();
        }
    }

    static void Serve(NetworkStream stream)
    {
        string login = null;
        while (true)
        {
            byte type; byte[] body;
            if (!ReadMessage(stream, out type, out body)) return;
            var reply = new MemoryStream();
            var w = new BinaryWriter(reply, Encoding.Unicode);
            if (type == 0x12)
            {
                // Pre-login: version, and encryption not supported, so nothing is wrapped in TLS.
                w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x0F, 0xA0, 0, 0, 0x02 });
            }
            else if (type == 0x10)
            {
                string user = Field(body, 40), password = Password(body), database = Field(body, 68);
                if (database == "") database = "master";
                string pass;
                if (!Logins.TryGetValue(user, out pass) || pass != password)
                    Error(w, 18456, $"Login failed for user '{user}'.");
                else if (!HasAccess(database, user))
                    Error(w, 4060, $"Cannot open database \"{database}\" requested by the login. The login failed.");
                else
                {
                    login = user;
                    EnvChange(w, 1, database, "master");
                    var prog = "TdsStandIn";
                    w.Write((byte)0xAD); w.Write((short)(10 + prog.Length * 2)); w.Write((byte)1);
                    w.Write(new byte[] { 0x74, 0, 0, 4 }); w.Write((byte)prog.Length); w.Write(prog.ToCharArray()); w.Write(new byte[] { 1, 0, 0, 0 });
                    EnvChange(w, 4, "4096", "4096");
                    // The default collation (Latin1_General_CI_AS), which the client writes into string parameters.
                    w.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); w.Write(Collation); w.Write((byte)0);
                    Done(w, 0xFD, 0, 0);
                }
            }
            else if (type == 0x03 && login != null)
                Execute(w, ReadRpc(body), login);
            else
                Error(w, 40000, "Not supported by the stand-in.");
            WriteMessage(stream, reply.ToArray());
        }
    }

    /// <summary>Evaluates SELECT cols FROM table WHERE cond [AND cond] [ORDER BY col [DESC]].</summary>
    static void Execute(BinaryWriter w, Dictionary<string, string> parameters, string login)
    {
        // Only a single SELECT with a WHERE clause is understood. Any other statement, including a
        // SELECT without WHERE, gets error 208 here, whereas SQL Server would run it.
        var sql = Regex.Match(parameters["@stmt"].Trim(), @"^SELECT\s+(?<cols>.+?)\s+FROM\s+(?<table>\S+)\s+WHERE\s+(?<where>.+?)(\s+ORDER\s+BY\s+(?<order>\S+)(\s+(?<dir>ASC|DESC))?)?$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        string table = Unquote(sql.Groups["table"].Value);
        List<string[]> rows;
        // The database list comes from the file's database lines, not from a server catalog.
        if (table.EndsWith("sysdatabases", StringComparison.OrdinalIgnoreCase))
            rows = new[] { new[] { "name" } }.Concat(Databases.Keys.Select(d => new[] { d })).ToList();
        else if (!sql.Success || !Tables.TryGetValue(table, out rows))
        {
            Error(w, 208, $"Invalid object name '{table}'.");
            return;
        }
        var header = rows[0].ToList();
        IEnumerable<string[]> result = rows.Skip(1);
        // Conditions joined by AND are the only supported form. OR, parentheses or a literal in
        // place of a parameter give error 102, while SQL Server evaluates them.
        foreach (var condition in Regex.Split(sql.Groups["where"].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
        {
            var access = Regex.Match(condition, @"^has_dbaccess\((\w+)\)\s*=\s*1$", RegexOptions.IgnoreCase);
            var compare = Regex.Match(condition, @"^(?<col>\S+?)\s*(?<op>=|LIKE)\s*(?<param>@\w+)$", RegexOptions.IgnoreCase);
            if (access.Success)
            {
                int col = header.IndexOf(access.Groups[1].Value);
                result = result.Where(r => HasAccess(r[col], login)).ToList();
            }
            else if (compare.Success && parameters.ContainsKey(compare.Groups["param"].Value))
            {
                int col = header.FindIndex(h => h.Equals(Unquote(compare.Groups["col"].Value), StringComparison.OrdinalIgnoreCase));
                string value = parameters[compare.Groups["param"].Value];
                // LIKE here knows only % and _, with no [ ] sets or ESCAPE. Also, = compares
                // trailing spaces, unlike SQL Server, which pads strings before comparing them.
                var pattern = compare.Groups["op"].Value == "="
                    ? "^" + Regex.Escape(value ?? "") + "$"
                    : "^" + string.Concat((value ?? "").Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()))) + "$";
                result = result.Where(r => value != null && Regex.IsMatch(r[col], pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline)).ToList();
            }
            else
            {
                Error(w, 102, $"The stand-in cannot evaluate '{condition}'.");
                return;
            }
        }
        if (sql.Groups["order"].Success)
        {
            int col = header.IndexOf(Unquote(sql.Groups["order"].Value));
            // Rows sort as ordinal case-insensitive text, not by the column's type and collation
            // as in SQL Server.
            result = sql.Groups["dir"].Value.Equals("DESC", StringComparison.OrdinalIgnoreCase)
                ? result.OrderByDescending(r => r[col], StringComparer.OrdinalIgnoreCase)
                : result.OrderBy(r => r[col], StringComparer.OrdinalIgnoreCase);
        }
        var columns = sql.Groups["cols"].Value.Split(',').Select(c => header.IndexOf(Unquote(c.Trim()))).ToArray();

        // COLMETADATA: every column is nvarchar(4000).
        w.Write((byte)0x81); w.Write((short)columns.Length);
        foreach (var col in columns)
        {
            w.Write(0); w.Write((short)1); w.Write((byte)0xE7); w.Write((short)8000); w.Write(Collation);
            w.Write((byte)header[col].Length); w.Write(header[col].ToCharArray());
        }
        var list = result.ToList();
        foreach (var row in list)
        {
            w.Write((byte)0xD1);
            foreach (var col in columns) { w.Write((short)(row[col].Length * 2)); w.Write(row[col].ToCharArray()); }
        }
        Done(w, 0xFF, 0x11, list.Count);
        w.Write((byte)0x79); w.Write(0);
        Done(w, 0xFE, 0, 0);
    }

    /// <summary>Reads an RPC request: sp_executesql's statement and the named parameter values.</summary>
    static Dictionary<string, string> ReadRpc(byte[] body)
    {
        var r = new BinaryReader(new MemoryStream(body), Encoding.Unicode);
        r.ReadBytes(r.ReadInt32() - 4);                     // ALL_HEADERS
        if (r.ReadUInt16() == 0xFFFF) r.ReadUInt16(); else throw new IOException("named procedure");
        r.ReadUInt16();                                      // option flags
        var values = new Dictionary<string, string>();
        int position = 0;
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = new string(r.ReadChars(r.ReadByte()));
            r.ReadByte();                                    // status flags
            byte type = r.ReadByte();
            // Only nvarchar and nchar parameters are read. Any other type ends the connection
            // through the IOException catch, while SQL Server accepts them.
            if (type != 0xE7 && type != 0xEF) throw new IOException($"parameter type {type:x2}");
            int max = r.ReadUInt16();
            r.ReadBytes(5);                                  // collation
            string value;
            if (max == 0xFFFF)
            {
                // PLP: total length, then chunks ended by a zero-length chunk.
                var total = r.ReadUInt64();
                var text = new StringBuilder();
                for (int chunk = r.ReadInt32(); chunk > 0; chunk = r.ReadInt32()) text.Append(Encoding.Unicode.GetString(r.ReadBytes(chunk)));
                value = total == ulong.MaxValue ? null : text.ToString();
            }
            else
            {
                int length = r.ReadUInt16();
                value = length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            values[name.Length > 0 ? name : position == 0 ? "@stmt" : "@params"] = value;
            position++;
        }
        return values;
    }

    static bool HasAccess(string database, string login) =>
        Databases.TryGetValue(database, out var logins) && logins.Contains(login);

    static string Unquote(string name) => name.Trim().Trim('[', ']');

    static string Field(byte[] login, int offset) =>
        Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, offset), BitConverter.ToUInt16(login, offset + 2) * 2);

    /// <summary>LOGIN7 carries the password with each byte's nibbles swapped and XORed with 0xA5.</summary>
    static string Password(byte[] login)
    {
        var bytes = new byte[BitConverter.ToUInt16(login, 46) * 2];
        Array.Copy(login, BitConverter.ToUInt16(login, 44), bytes, 0, bytes.Length);
        for (int i = 0; i < bytes.Length; i++) { int b = bytes[i] ^ 0xA5; bytes[i] = (byte)((b << 4 | b >> 4) & 0xFF); }
        return Encoding.Unicode.GetString(bytes);
    }

    static void EnvChange(BinaryWriter w, byte type, string value, string old)
    {
        w.Write((byte)0xE3); w.Write((short)(3 + 2 * (value.Length + old.Length))); w.Write(type);
        w.Write((byte)value.Length); w.Write(value.ToCharArray()); w.Write((byte)old.Length); w.Write(old.ToCharArray());
    }

    static void Error(BinaryWriter w, int number, string message)
    {
        var server = "TdsStandIn";
        w.Write((byte)0xAA); w.Write((short)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        // Every error goes out with state 1 and severity 14, while SQL Server gives each error its
        // own severity, for example 16 for error 208.
        w.Write(number); w.Write((byte)1); w.Write((byte)14);
        w.Write((short)message.Length); w.Write(message.ToCharArray());
        w.Write((byte)server.Length); w.Write(server.ToCharArray()); w.Write((byte)0); w.Write(1);
        Done(w, 0xFD, 0x02, 0);
    }

    static void Done(BinaryWriter w, byte token, short status, long rows)
    {
        w.Write(token); w.Write(status); w.Write((short)0xC1); w.Write(rows);
    }

    static bool ReadMessage(Stream stream, out byte type, out byte[] body)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (!ReadExactly(stream, header)) { body = null; return false; }
            type = header[0];
            var part = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(stream, part)) { body = null; return false; }
            message.Write(part, 0, part.Length);
        } while ((header[1] & 0x01) == 0);
        body = message.ToArray();
        return true;
    }

    static bool ReadExactly(Stream stream, byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0) return false;
        return true;
    }

    static void WriteMessage(Stream stream, byte[] data)
    {
        const int size = 4096 - 8;
        for (int offset = 0; offset == 0 || offset < data.Length; offset += size)
        {
            int length = Math.Min(size, data.Length - offset);
            stream.Write(new byte[] { 0x04, (byte)(offset + length >= data.Length ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, 1, 0 }, 0, 8);
            stream.Write(data, offset, length);
        }
    }
}
