// Stand-in for the Jet/ACE database engine (System.Data.OleDb) and SQL Server
// (System.Data.SqlClient), which can't be had here. Registered under those names in a program's
// config file, it hands the work to SQLite: the database the connection string names is a SQLite
// file. It runs the Jet SQL the program writes (SELECT TOP n, [names], LEN), answers the schema
// collections the program reads the way Jet does, reads a linked table from the database the link
// names, and checks a workgroup logon against the System Database's MSysAccounts table.
using System;
using System.Data.Common;
using System.Linq;
using Mono.Data.Sqlite;

namespace JetSqlite
{
    public sealed class JetSqliteFactory : DbProviderFactory
    {
        public static readonly JetSqliteFactory Instance = new JetSqliteFactory();

        public override DbConnection CreateConnection() { return new JetSqliteConnection(); }

        public override DbCommand CreateCommand() { return new JetSqliteCommand(); }

        public override DbParameter CreateParameter() { return new SqliteParameter(); }

        public override DbDataAdapter CreateDataAdapter() { return new JetSqliteDataAdapter(); }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new JetSqliteConnectionStringBuilder(); }
    }

    /// <summary>
    /// Keeps the keywords Jet and SQL Server know in their own spelling, as their builders do
    /// (Mono's plain builder writes parsed keywords in lower case).
    /// </summary>
    public sealed class JetSqliteConnectionStringBuilder : DbConnectionStringBuilder
    {
        private static readonly string[] Keywords = { "Provider", "Data Source", "Jet OLEDB:System Database", "User ID", "Password", "Initial Catalog", "Integrated Security" };

        public override object this[string keyword]
        {
            get { return base[keyword]; }
            set { base[Keywords.FirstOrDefault(k => k.Equals(keyword, StringComparison.OrdinalIgnoreCase)) ?? keyword] = value; }
        }
    }

    public sealed class JetSqliteDataAdapter : DbDataAdapter
    {
    }

    /// <summary>A failure as Jet reports it, with its HRESULT.</summary>
    public sealed class JetSqliteException : DbException
    {
        public JetSqliteException(string message, int errorCode) : base(message, errorCode)
        {
        }
    }
}
