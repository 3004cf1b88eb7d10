// Stand-in connection (see JetSqliteFactory.cs): a SQLite connection behind a Jet or SQL Server
// connection string.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace JetSqlite
{
    public sealed class JetSqliteConnection : DbConnection
    {
        /// <summary>Jet's "Not a valid account name or password".</summary>
        private const int AuthenticationFailed = -2147217843;

        internal readonly SqliteConnection Inner = new SqliteConnection();
        private string connectionString = "";

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database { get { return ""; } }

        /// <summary>
        /// Gives the SQL Server catalog where one is named, whereas OleDbConnection.DataSource
        /// gives the Data Source value, the server.
        /// </summary>
        public override string DataSource { get { return FileName; } }

        public override string ServerVersion { get { return Inner.ServerVersion; } }

        public override ConnectionState State { get { return Inner.State; } }

        /// <summary>The SQLite file: the SQL Server catalog, else the data source.</summary>
        private string FileName
        {
            get { return Value("Initial Catalog") ?? Value("Data Source"); }
        }

        private string Value(string key)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return builder.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value?.ToString()) ? value.ToString() : null;
        }

        public override void Open()
        {
            if (!File.Exists(FileName))
                throw new JetSqliteException("Could not find file '" + FileName + "'.", -2147467259);
            var workgroup = Value("Jet OLEDB:System Database");
            if (workgroup != null && !IsAccountValid(workgroup, Value("User ID") ?? "", Value("Password") ?? ""))
                throw new JetSqliteException("Not a valid account name or password.", AuthenticationFailed);
            Inner.ConnectionString = "Data Source=" + FileName;
            Inner.Open();
            Schema.AttachLinks(Inner);
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        private static bool IsAccountValid(string workgroup, string user, string password)
        {
            using (var conn = new SqliteConnection("Data Source=" + workgroup))
            using (var cmd = new SqliteCommand("SELECT COUNT(*) FROM MSysAccounts WHERE Name = @name AND Password = @password", conn))
            {
                cmd.Parameters.AddWithValue("@name", user);
                cmd.Parameters.AddWithValue("@password", password);
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        public override void Close()
        {
            if (Inner.State == ConnectionState.Closed)
                return;
            Inner.Close();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The requested isolation level is ignored and the SQLite connection's default is used,
        /// whereas OleDbConnection starts the transaction at the level given.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new JetSqliteTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new JetSqliteCommand { Connection = this };
        }

        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, new string[4]);
        }

        /// <summary>
        /// Tables, Columns, Indexes and IndexColumns as Jet gives them; restrictions are catalog,
        /// schema, table, column.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            var table = restrictionValues.Length > 2 ? restrictionValues[2] : null;
            var column = restrictionValues.Length > 3 ? restrictionValues[3] : null;
            switch (collectionName)
            {
                case "Tables": return Schema.Tables(Inner);
                case "Columns": return Schema.Columns(Inner, table, column);
                case "Indexes": return Schema.Indexes(Inner, table, null, false);
                case "IndexColumns": return Schema.Indexes(Inner, table, column, true);
                default: return Inner.GetSchema(collectionName);
            }
        }
    }

    public sealed class JetSqliteTransaction : DbTransaction
    {
        private readonly JetSqliteConnection connection;
        internal readonly SqliteTransaction Inner;

        internal JetSqliteTransaction(JetSqliteConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }

        public override void Rollback() { Inner.Rollback(); }
    }
}
