// Stands in for SQL Server: EF6's SQL Server provider writes the T-SQL, rewritten here to run on SQLite.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.SqlServer;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace BelveVex.Stubs
{
    public sealed class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        internal static readonly DbProviderManifest Manifest = SqlProviderServices.Instance.GetProviderManifest("2008");

        private SqliteProviderServices()
        {
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new SqliteMigrationSqlGenerator(), "System.Data.SQLite"));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed "2008" that never opens the connection, where SQL Server's provider reads
            // the token from the server's version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Manifest;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand sqlServer = TSql(commandTree);
            var command = new SQLiteCommand(sqlServer.CommandText);
            foreach (DbParameter parameter in sqlServer.Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            return CreateCommandDefinition(command);
        }

        // The SQL Server command for a tree, its text rewritten for SQLite
        internal static DbCommand TSql(DbCommandTree commandTree)
        {
            DbCommand command = SqlProviderServices.Instance.CreateCommandDefinition(Manifest, commandTree).CreateCommand();
            string sql = command.CommandText.Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"^INSERT \[", "INSERT INTO [");
            sql = Regex.Replace(sql, @"^DELETE \[", "DELETE FROM [");
            sql = Regex.Replace(sql, @"\r?\n(SELECT .*\r?\n.*\r?\nWHERE @@ROWCOUNT)", ";\n$1");
            sql = sql.Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()");
            Match top;
            while ((top = Regex.Match(sql, @"SELECT TOP \((\d+)\)")).Success)
            {
                // LIMIT goes at the end of the same SELECT: the end of the text or its enclosing bracket
                int depth = 0, end = top.Index + top.Length;
                for (; end < sql.Length; end++)
                    if ((depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0) < 0) break;
                sql = sql.Insert(end, " LIMIT " + top.Groups[1].Value).Remove(top.Index + 6, top.Length - 6);
            }
            command.CommandText = sql;
            return command;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, Lazy<StoreItemCollection> storeItemCollection)
        {
            // Looks only for the file on disk, where SQL Server's provider asks the server whether
            // the database exists.
            return File.Exists(FileOf(connection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Creates an empty file and ignores storeItemCollection and commandTimeout, whereas
            // SQL Server's provider also creates the model's tables in the new database.
            SQLiteConnection.CreateFile(FileOf(connection));
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Removes the file directly instead of dropping a database on a server.
            File.Delete(FileOf(connection));
        }

        private static string FileOf(DbConnection connection)
        {
            string source = new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;
            const string dataDirectory = "|DataDirectory|";
            if (!source.StartsWith(dataDirectory, StringComparison.OrdinalIgnoreCase))
                return source;
            return Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory") ?? AppDomain.CurrentDomain.BaseDirectory,
                source.Substring(dataDirectory.Length).TrimStart('/', '\\'));
        }
    }
}
