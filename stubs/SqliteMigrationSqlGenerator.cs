// Stands in for SQL Server: writes the SQLite statements for what First and EF6's history table need.
// SQLite cannot alter a table's constraints: AddForeignKey and DropForeignKey have nothing to run.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Text.RegularExpressions;

namespace BelveVex.Stubs
{
    public sealed class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            return migrationOperations.SelectMany(Sql).Select(sql => new MigrationStatement { Sql = sql }).ToList();
        }

        private static IEnumerable<string> Sql(MigrationOperation operation)
        {
            var createTable = operation as CreateTableOperation;
            if (createTable != null)
            {
                var keys = createTable.PrimaryKey.Columns;
                // The type is the SQL Server store type name with no length, so MaxLength gives
                // the column no size here, where SQL Server's generator writes one such as
                // nvarchar(100); "(max)" is stripped from names like nvarchar(max).
                var lines = createTable.Columns.Select(column => column.IsIdentity
                    ? Quote(column.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT"
                    : Quote(column.Name) + " " + SqliteProviderServices.Manifest.GetStoreType(column.TypeUsage).EdmType.Name.Replace("(max)", "")
                        + (column.IsNullable == false ? " NOT NULL" : "")).ToList();
                if (!createTable.Columns.Any(column => column.IsIdentity))
                    lines.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(Quote)) + ")");
                return new[] { "CREATE TABLE " + Table(createTable.Name) + " (" + string.Join(", ", lines) + ")" };
            }
            var createIndex = operation as CreateIndexOperation;
            if (createIndex != null)
                return new[] { "CREATE " + (createIndex.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(createIndex.Name)
                    + " ON " + Table(createIndex.Table) + " (" + string.Join(", ", createIndex.Columns.Select(Quote)) + ")" };
            if (operation is DropIndexOperation)
                return new[] { "DROP INDEX " + Quote(((DropIndexOperation)operation).Name) };
            if (operation is DropTableOperation)
                return new[] { "DROP TABLE " + Table(((DropTableOperation)operation).Name) };
            if (operation is ForeignKeyOperation)
                return new string[0];
            var history = operation as HistoryOperation;
            if (history != null)
                return history.CommandTrees.Select(tree =>
                {
                    DbCommand command = SqliteProviderServices.TSql(tree);
                    return Regex.Replace(command.CommandText, @"@\w+", name => command.Parameters.Contains(name.Value)
                        ? Literal(command.Parameters[name.Value].Value) : name.Value);
                });
            // Every other operation, such as adding, altering or renaming a column, throws here,
            // whereas SQL Server's generator writes SQL for them.
            throw new NotSupportedException(operation.GetType().Name);
        }

        private static string Literal(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is byte[])
                return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Table(string name)
        {
            return Quote(name.Substring(name.LastIndexOf('.') + 1));
        }

        private static string Quote(string name)
        {
            return "[" + name + "]";
        }
    }
}
