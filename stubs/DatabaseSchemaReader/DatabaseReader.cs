// Stand-in for the DatabaseSchemaReader library, which is not served for the .NET Framework here.
// It is not that library: only the members ElvoLix calls, reading SQL Server's catalogue views
// through ADO.NET with T-SQL that SQL Server itself accepts.
namespace DatabaseSchemaReader
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using DatabaseSchemaReader.DataSchema;

    public class DatabaseReader
    {
        /// <summary>
        /// Only SQL Server's catalogue views are read, whatever provider is named, while the
        /// library itself reads the schemas of many kinds of database.
        /// </summary>
        private const string ColumnsSql =
            "SELECT s.name, t.name, c.name, ty.name, c.is_identity FROM sys.tables t " +
            "JOIN sys.schemas s ON s.schema_id = t.schema_id " +
            "JOIN sys.columns c ON c.object_id = t.object_id " +
            "JOIN sys.types ty ON ty.user_type_id = c.user_type_id ";

        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        public DatabaseReader(string connectionString, string providerName)
        {
            this.connectionString = connectionString;
            this.factory = DbProviderFactories.GetFactory(providerName);
        }

        /// <summary>Every user table with its columns, ordered by name.</summary>
        public IList<DatabaseTable> AllTables()
        {
            return this.ReadTables(ColumnsSql + "ORDER BY t.name, c.column_id", null);
        }

        /// <summary>The named table with its columns in their declared order, or null when there is none.</summary>
        public DatabaseTable Table(string tableName)
        {
            return this.ReadTables(ColumnsSql + "WHERE t.name = @table ORDER BY c.column_id", tableName).FirstOrDefault();
        }

        private IList<DatabaseTable> ReadTables(string sql, string tableName)
        {
            var tables = new List<DatabaseTable>();
            using (var connection = this.factory.CreateConnection())
            {
                connection.ConnectionString = this.connectionString;
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    if (tableName != null)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@table";
                        parameter.Value = tableName;
                        command.Parameters.Add(parameter);
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var column = new DatabaseColumn
                            {
                                SchemaOwner = reader.GetString(0),
                                TableName = reader.GetString(1),
                                Name = reader.GetString(2),
                                DbDataType = reader.GetString(3),
                                IsAutoNumber = reader.GetBoolean(4),
                            };
                            var table = tables.LastOrDefault();
                            if (table == null || table.Name != column.TableName)
                                tables.Add(table = new DatabaseTable { Name = column.TableName, SchemaOwner = column.SchemaOwner });
                            table.Columns.Add(column);
                        }
                    }
                }
            }

            return tables;
        }
    }
}

namespace DatabaseSchemaReader.DataSchema
{
    using System.Collections.Generic;

    public class DatabaseTable
    {
        public string Name { get; set; }
        public string SchemaOwner { get; set; }
        public List<DatabaseColumn> Columns { get; } = new List<DatabaseColumn>();
    }

    public class DatabaseColumn
    {
        public string Name { get; set; }
        public string TableName { get; set; }
        public string SchemaOwner { get; set; }
        public string DbDataType { get; set; }
        public bool IsAutoNumber { get; set; }
    }
}
