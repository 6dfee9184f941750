// SQL Server stand-in for ElvoLix's tests and tries: no SQL Server runs on these machines. It is not
// SQL Server. It listens on 127.0.0.1, speaks enough of TDS 7.4 for System.Data.SqlClient (logins,
// SQL batches, sp_executesql calls) and runs every statement it receives on SQLite, over the
// database that a seed script builds at start. Tables live in an attached database named dbo, and
// the catalogue views sys.schemas, sys.tables, sys.columns and sys.types are tables of an attached
// database named sys, filled from the seeded tables' declared types.
// Usage: SqlServer PORT USER PASSWORD SEEDFILE
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        var database = Database.Open(File.ReadAllText(args[3]));
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{args[0]}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            var session = new Session(client.GetStream(), database, args[1], args[2]);
            new Thread(() =>
            {
                try { session.Run(); }
                catch (Exception ex) when (ex is not (IOException or EndOfStreamException)) { Console.Error.WriteLine(ex); }
                catch (Exception) { }
                finally { client.Dispose(); }
            }) { IsBackground = true }.Start();
        }
    }
}

/// <summary>A column of a result: its SQL Server type and how its values go on the wire.</summary>
public record ColumnType(string Name, int Precision = 18, int Scale = 0);

public class Result
{
    public List<string> Names = new();
    public List<ColumnType> Types = new();
    public List<object[]> Rows = new();
    public int RecordsAffected;
}

/// <summary>The SQLite database that stands in for the SQL Server database, used by one statement at a time.</summary>
public class Database
{
    private static readonly Regex DatePart = new(@"DATEADD\s*\(\s*([A-Za-z]+)\s*,", RegexOptions.IgnoreCase);
    private readonly SqliteConnection connection = new("Data Source=:memory:");

    public static Database Open(string seed)
    {
        var database = new Database();
        var c = database.connection;
        c.Open();
        c.CreateFunction("GETDATE", () => Format(DateTime.Now), isDeterministic: false);
        c.CreateFunction("DATEADD", (string part, long n, string date) => Format(AddDatePart(part, n, DateTime.Parse(date, CultureInfo.InvariantCulture))));
        database.NonQuery("ATTACH ':memory:' AS dbo; ATTACH ':memory:' AS sys;");
        database.NonQuery(Rewrite(seed));
        database.BuildCatalogue();
        return database;
    }

    /// <summary>Runs T-SQL, with the parameters given, and returns each of its results.</summary>
    public List<Result> Execute(string sql, Dictionary<string, object> parameters)
    {
        lock (this.connection)
        {
            using var command = this.connection.CreateCommand();
            command.CommandText = Rewrite(sql);
            foreach (var p in parameters)
                command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            var results = new List<Result>();
            var origins = new List<List<(string Catalog, string Table, string Column)>>();
            using (var reader = command.ExecuteReader())
            {
                do
                {
                    var result = new Result { RecordsAffected = reader.RecordsAffected };
                    var origin = new List<(string, string, string)>();
                    if (reader.FieldCount > 0)
                    {
                        foreach (System.Data.DataRow row in reader.GetSchemaTable().Rows)
                        {
                            result.Names.Add((string)row["ColumnName"]);
                            origin.Add((row["BaseCatalogName"] as string, row["BaseTableName"] as string, row["BaseColumnName"] as string));
                        }
                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            result.Rows.Add(values);
                        }
                    }
                    results.Add(result);
                    origins.Add(origin);
                } while (reader.NextResult());
            }

            var tables = new Dictionary<(string, string), List<(string Name, string Type)>>();
            for (var r = 0; r < results.Count; r++)
                for (var i = 0; i < origins[r].Count; i++)
                {
                    var (catalog, table, column) = origins[r][i];
                    string declared = null;
                    if (!string.IsNullOrEmpty(table))
                    {
                        if (!tables.TryGetValue((catalog, table), out var columns))
                            tables[(catalog, table)] = columns = this.DeclaredTypes(catalog, table);
                        declared = columns.FirstOrDefault(c => c.Name == column).Type;
                    }
                    results[r].Types.Add(TypeOf(declared, results[r].Rows.Select(row => row[i])));
                }
            return results;
        }
    }

    private static string Rewrite(string sql) => DatePart.Replace(sql, "DATEADD('$1',");

    private static string Format(DateTime date) => date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

    private static DateTime AddDatePart(string part, long n, DateTime date) => part.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => date.AddYears((int)n),
        "month" or "mm" or "m" => date.AddMonths((int)n),
        "day" or "dd" or "d" => date.AddDays(n),
        "hour" or "hh" => date.AddHours(n),
        "minute" or "mi" or "n" => date.AddMinutes(n),
        "second" or "ss" or "s" => date.AddSeconds(n),
        _ => throw new ArgumentException($"DATEADD: unknown datepart {part}"),
    };

    /// <summary>
    /// The SQL Server type of a result column: the declared type of the table column it comes from,
    /// else one that holds the values SQLite gave (whole numbers as int while they fit).
    /// </summary>
    private static ColumnType TypeOf(string declared, IEnumerable<object> values)
    {
        if (declared != null)
            return Parse(declared);

        var value = values.FirstOrDefault(v => v is not DBNull);
        return value switch
        {
            long when values.All(v => v is DBNull || (long)v is >= int.MinValue and <= int.MaxValue) => new ColumnType("int"),
            long => new ColumnType("bigint"),
            double => new ColumnType("float"),
            byte[] => new ColumnType("varbinary"),
            _ => new ColumnType("nvarchar"),
        };
    }

    /// <summary>"numeric(10,2)" gives numeric with precision 10 and scale 2; "int IDENTITY(1,1)" gives int.</summary>
    private static ColumnType Parse(string declared)
    {
        var m = Regex.Match(declared, @"^\s*(\w+)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\))?");
        var name = m.Groups[1].Value.ToLowerInvariant();
        return m.Groups[2].Success && name is "numeric" or "decimal"
            ? new ColumnType(name, int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0)
            : new ColumnType(name);
    }

    /// <summary>The table's columns in their order, with their declared types.</summary>
    private List<(string Name, string Type)> DeclaredTypes(string catalog, string table)
    {
        using var command = this.connection.CreateCommand();
        command.CommandText = "SELECT name, type FROM pragma_table_info(@table, @catalog)";
        command.Parameters.AddWithValue("@table", table);
        command.Parameters.AddWithValue("@catalog", catalog ?? "main");
        using var reader = command.ExecuteReader();
        var columns = new List<(string, string)>();
        while (reader.Read())
            columns.Add((reader.GetString(0), reader.GetString(1)));
        return columns;
    }

    private void NonQuery(string sql, params (string Name, object Value)[] parameters)
    {
        using var command = this.connection.CreateCommand();
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }

    private void BuildCatalogue()
    {
        this.NonQuery(
            "CREATE TABLE sys.schemas (schema_id int, name nvarchar(128));" +
            "CREATE TABLE sys.tables (object_id int, name nvarchar(128), schema_id int);" +
            "CREATE TABLE sys.types (user_type_id int, name nvarchar(128));" +
            "CREATE TABLE sys.columns (object_id int, column_id int, name nvarchar(128), user_type_id int, is_identity bit);" +
            "INSERT INTO sys.schemas VALUES (1, 'dbo');");
        var tables = this.Execute("SELECT name FROM dbo.sqlite_master WHERE type = 'table' ORDER BY name", new())[0].Rows.Select(r => (string)r[0]).ToList();
        var typeIds = new Dictionary<string, int>();
        for (var objectId = 1; objectId <= tables.Count; objectId++)
        {
            this.NonQuery("INSERT INTO sys.tables VALUES (@id, @name, 1)", ("@id", objectId), ("@name", tables[objectId - 1]));
            var columnId = 0;
            foreach (var (column, declared) in this.DeclaredTypes("dbo", tables[objectId - 1]))
            {
                var type = Parse(declared).Name;
                if (!typeIds.TryGetValue(type, out var typeId))
                {
                    typeIds[type] = typeId = typeIds.Count + 1;
                    this.NonQuery("INSERT INTO sys.types VALUES (@id, @name)", ("@id", typeId), ("@name", type));
                }
                this.NonQuery("INSERT INTO sys.columns VALUES (@object, @column, @name, @type, @identity)", ("@object", objectId), ("@column", ++columnId),
                    ("@name", column), ("@type", typeId), ("@identity", declared.Contains("IDENTITY", StringComparison.OrdinalIgnoreCase)));
            }
        }
    }
}
