// Part of the SQL Server stand-in (see Program.cs): one client connection, speaking TDS 7.4.
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

public class Session
{
    private const int PacketSize = 4096;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);
    private readonly Stream stream;
    private readonly Database database;
    private readonly string user;
    private readonly string password;

    public Session(Stream stream, Database database, string user, string password)
    {
        this.stream = stream;
        this.database = database;
        this.user = user;
        this.password = password;
    }

    public void Run()
    {
        while (true)
        {
            var (type, data) = this.ReadMessage();
            var reply = new MemoryStream();
            var w = new BinaryWriter(reply, Encoding.Unicode);
            switch (type)
            {
                case 0x12:
                    PreLoginAnswer(w);
                    break;
                case 0x10:
                    this.Login(w, data);
                    break;
                case 0x01:
                    this.Run(w, Encoding.Unicode.GetString(data, AllHeadersLength(data), data.Length - AllHeadersLength(data)), new());
                    break;
                case 0x03:
                    this.Rpc(w, data);
                    break;
                // Any other request, such as an attention or a transaction manager request, gets
                // only a DONE with no status bits. So no transaction is begun or ended here, and
                // an attention is not acknowledged with the DONE attention bit as SQL Server does.
                default:
                    Done(w, 0, 0, 0);
                    break;
            }
            this.Send(reply.ToArray());
        }
    }

    private (byte Type, byte[] Data) ReadMessage()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            this.stream.ReadExactly(header);
            var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            this.stream.ReadExactly(body);
            data.Write(body);
            if ((header[1] & 0x01) != 0)
                return (header[0], data.ToArray());
        }
    }

    private void Send(byte[] reply)
    {
        var offset = 0;
        byte packetId = 1;
        do
        {
            var length = Math.Min(PacketSize - 8, reply.Length - offset);
            var last = offset + length == reply.Length;
            var header = new byte[] { 0x04, (byte)(last ? 0x01 : 0x00), 0, 0, 0, 0, packetId++, 0 };
            BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(2), (ushort)(length + 8));
            this.stream.Write(header);
            this.stream.Write(reply, offset, length);
            offset += length;
        } while (offset < reply.Length);
        this.stream.Flush();
    }

    private static void PreLoginAnswer(BinaryWriter w)
    {
        // Option table (token, offset, length; big-endian) then the data: VERSION, ENCRYPTION
        // (not supported), INSTOPT, THREADID (empty), MARS.
        var options = new (byte Token, byte[] Data)[] { (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (0x01, new byte[] { 0x02 }), (0x02, new byte[] { 0 }), (0x03, Array.Empty<byte>()), (0x04, new byte[] { 0 }) };
        var offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            w.Write(token);
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)offset));
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)data.Length));
            offset += data.Length;
        }
        w.Write((byte)0xFF);
        foreach (var (_, data) in options)
            w.Write(data);
    }

    private void Login(BinaryWriter w, byte[] data)
    {
        string Field(int at) => Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, at), BitConverter.ToUInt16(data, at + 2) * 2);
        var login = Field(40);
        var pwd = data.AsSpan(BitConverter.ToUInt16(data, 44), BitConverter.ToUInt16(data, 46) * 2).ToArray();
        for (var i = 0; i < pwd.Length; i++)
        {
            var b = (byte)(pwd[i] ^ 0xA5);
            pwd[i] = (byte)((b << 4) | (b >> 4));
        }

        if (login != this.user || Encoding.Unicode.GetString(pwd) != this.password)
        {
            Error(w, 18456, 14, $"Login failed for user '{login}'.");
            return;
        }

        w.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05 });
        w.Write(Collation);
        w.Write((byte)0);
        var databaseName = Field(68);
        // The database named in the login is reported back as the current one without any check
        // that it exists, unlike SQL Server, which fails the login for a database it cannot open.
        EnvChange(w, 1, databaseName, databaseName);
        // The packet size is reported as 4096 whatever size the login asked for, whereas SQL
        // Server reports the client's requested size when it accepts it.
        EnvChange(w, 4, PacketSize.ToString(), PacketSize.ToString());
        var program = Encoding.Unicode.GetBytes("SQL Server stand-in");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + program.Length + 4));
        w.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(program.Length / 2) });
        w.Write(program);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Done(w, 0, 0, 0);
    }

    private static void EnvChange(BinaryWriter w, byte type, string value, string old)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + 1 + value.Length * 2 + 1 + old.Length * 2));
        w.Write(type);
        BVarChar(w, value);
        BVarChar(w, old);
    }

    private static int AllHeadersLength(byte[] data) => (int)BitConverter.ToUInt32(data, 0);

    /// <summary>sp_executesql: the statement, the parameter declarations, then the parameters by name.</summary>
    private void Rpc(BinaryWriter w, byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
        r.BaseStream.Position = AllHeadersLength(data);
        // Only sp_executesql, called by procedure id, is accepted here, unlike SQL Server, which
        // runs any stored procedure, by name or by id.
        if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
        {
            Error(w, 2812, 16, "Only sp_executesql is supported.");
            return;
        }
        r.ReadUInt16();
        var values = new List<(string Name, object Value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            // Every parameter must be nvarchar in this stub, whereas SQL Server accepts parameters
            // of any type.
            if (r.ReadByte() != 0xE7)
            {
                Error(w, 8016, 16, $"Parameter {name}: only nvarchar parameters are supported.");
                return;
            }
            var maxLength = r.ReadUInt16();
            r.ReadBytes(5);
            values.Add((name, maxLength == 0xFFFF ? ReadPlp(r) : ReadUShortString(r)));
        }
        this.Run(w, (string)values[0].Value, values.Skip(2).ToDictionary(v => v.Name, v => v.Value));
    }

    private static string ReadUShortString(BinaryReader r)
    {
        var length = r.ReadUInt16();
        return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
    }

    private static string ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue)
            return null;
        var bytes = new MemoryStream();
        for (var chunk = r.ReadUInt32(); chunk > 0; chunk = r.ReadUInt32())
            bytes.Write(r.ReadBytes((int)chunk));
        return Encoding.Unicode.GetString(bytes.ToArray());
    }

    private void Run(BinaryWriter w, string sql, Dictionary<string, object> parameters)
    {
        List<Result> results;
        try
        {
            results = this.database.Execute(sql, parameters);
        }
        catch (Exception ex)
        {
            // Every SQLite failure comes back as error 50000, severity 16, with SQLite's own
            // message. SQL Server would send its own error number and text for each kind of
            // failure.
            Error(w, 50000, 16, ex.Message);
            return;
        }

        for (var i = 0; i < results.Count; i++)
        {
            var result = results[i];
            var more = i < results.Count - 1 ? 0x01 : 0x00;
            if (result.Names.Count == 0)
            {
                Done(w, 0x10 | more, 0, Math.Max(0, result.RecordsAffected));
                continue;
            }
            w.Write((byte)0x81);
            w.Write((ushort)result.Names.Count);
            for (var c = 0; c < result.Names.Count; c++)
            {
                w.Write(0u);
                // Every column is marked nullable and nothing else, whatever its table declares,
                // whereas SQL Server sets these flags from the column's definition.
                w.Write((ushort)0x0001);
                TypeInfo(w, result.Types[c]);
                BVarChar(w, result.Names[c]);
            }
            foreach (var row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (var c = 0; c < row.Length; c++)
                    Value(w, result.Types[c], row[c]);
            }
            Done(w, 0x10 | more, 0xC1, result.Rows.Count);
        }
    }

    private static void TypeInfo(BinaryWriter w, ColumnType type)
    {
        switch (type.Name)
        {
            case "bigint": w.Write(new byte[] { 0x26, 8 }); break;
            case "int": w.Write(new byte[] { 0x26, 4 }); break;
            case "smallint": w.Write(new byte[] { 0x26, 2 }); break;
            case "tinyint": w.Write(new byte[] { 0x26, 1 }); break;
            case "bit": w.Write(new byte[] { 0x68, 1 }); break;
            case "float": w.Write(new byte[] { 0x6D, 8 }); break;
            case "real": w.Write(new byte[] { 0x6D, 4 }); break;
            // Here date, datetime2 and smalldatetime columns all go out as 8-byte datetime, with
            // datetime's range and steps of 1/300 second. SQL Server sends date and datetime2 as
            // their own types.
            case "date" or "datetime" or "datetime2" or "smalldatetime": w.Write(new byte[] { 0x6F, 8 }); break;
            case "money": w.Write(new byte[] { 0x6E, 8 }); break;
            case "time": w.Write(new byte[] { 0x29, 7 }); break;
            case "numeric" or "decimal": w.Write(new byte[] { 0x6C, 17, (byte)type.Precision, (byte)type.Scale }); break;
            case "uniqueidentifier": w.Write(new byte[] { 0x24, 16 }); break;
            case "varbinary" or "binary" or "image": w.Write((byte)0xA5); w.Write((ushort)8000); break;
            case "varchar" or "char" or "text": w.Write((byte)0xA7); w.Write((ushort)8000); w.Write(Collation); break;
            default: w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); break;
        }
    }

    private static void Value(BinaryWriter w, ColumnType type, object value)
    {
        var isNull = value is DBNull;
        switch (type.Name)
        {
            case "bigint" or "int" or "smallint" or "tinyint" or "bit":
                var size = type.Name switch { "bigint" => 8, "int" => 4, "smallint" => 2, _ => 1 };
                w.Write((byte)(isNull ? 0 : size));
                if (!isNull)
                    w.Write(BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture)), 0, size);
                break;
            case "float":
                w.Write((byte)(isNull ? 0 : 8));
                if (!isNull) w.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                break;
            case "real":
                w.Write((byte)(isNull ? 0 : 4));
                if (!isNull) w.Write(Convert.ToSingle(value, CultureInfo.InvariantCulture));
                break;
            case "date" or "datetime" or "datetime2" or "smalldatetime":
                w.Write((byte)(isNull ? 0 : 8));
                if (!isNull)
                {
                    var date = DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                }
                break;
            case "money":
                w.Write((byte)(isNull ? 0 : 8));
                if (isNull) break;
                var money = (long)Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture) * 10000);
                w.Write((int)(money >> 32));
                w.Write((uint)money);
                break;
            case "time":
                w.Write((byte)(isNull ? 0 : 5));
                if (!isNull)
                    w.Write(BitConverter.GetBytes(TimeSpan.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture).Ticks), 0, 5);
                break;
            case "numeric" or "decimal":
                if (isNull)
                {
                    w.Write((byte)0);
                    break;
                }
                var number = decimal.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
                var magnitude = new BigInteger(Math.Round(Math.Abs(number) * (decimal)Math.Pow(10, type.Scale)));
                var length = type.Precision <= 9 ? 4 : type.Precision <= 19 ? 8 : type.Precision <= 28 ? 12 : 16;
                var bytes = new byte[length];
                magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.Write((byte)(length + 1));
                w.Write((byte)(number < 0 ? 0 : 1));
                w.Write(bytes);
                break;
            case "uniqueidentifier":
                w.Write((byte)(isNull ? 0 : 16));
                if (!isNull) w.Write(value is byte[] guid ? guid : Guid.Parse((string)value).ToByteArray());
                break;
            case "varbinary" or "binary" or "image":
                WriteBytes(w, isNull ? null : value as byte[] ?? Encoding.UTF8.GetBytes(value.ToString()));
                break;
            case "varchar" or "char" or "text":
                WriteBytes(w, isNull ? null : Ansi.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
                break;
            default:
                WriteBytes(w, isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
                break;
        }
    }

    private static void WriteBytes(BinaryWriter w, byte[] bytes)
    {
        w.Write((ushort)(bytes?.Length ?? 0xFFFF));
        if (bytes != null)
            w.Write(bytes);
    }

    private static void BVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(Encoding.Unicode.GetBytes(text));
    }

    private static void Error(BinaryWriter w, int number, byte severity, string message)
    {
        var server = "127.0.0.1";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write(severity);
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(w, server);
        w.Write((byte)0);
        w.Write(0);
        Done(w, 0x02, 0, 0);
    }

    private static void Done(BinaryWriter w, int status, int command, long rows)
    {
        w.Write((byte)0xFD);
        w.Write((ushort)status);
        w.Write((ushort)command);
        w.Write(rows);
    }
}
