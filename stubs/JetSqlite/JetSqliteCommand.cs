// Stand-in command (see JetSqliteFactory.cs): runs Jet SQL on SQLite.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetSqlite
{
    public sealed class JetSqliteCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private JetSqliteConnection connection;
        private JetSqliteTransaction transaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }

        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (JetSqliteConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (JetSqliteTransaction)value; }
        }

        public override void Cancel() { inner.Cancel(); }

        /// <summary>
        /// Does nothing here, whereas OleDbCommand.Prepare compiles the command on the data source
        /// and throws InvalidOperationException when the connection is not open.
        /// </summary>
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        /// <summary>
        /// Jet's SQL in SQLite's words: SELECT TOP n becomes LIMIT n, LEN becomes LENGTH, and
        /// parameters bind by position as in Jet, whatever their names.
        /// </summary>
        private SqliteCommand Ready()
        {
            var sql = CommandText ?? "";
            // Only a TOP at the very start of the statement is rewritten; a TOP inside a subquery,
            // which Jet accepts, reaches SQLite unchanged.
            var top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (top.Success)
                sql = "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])@\w+", "?");
            foreach (SqliteParameter p in inner.Parameters)
                p.ParameterName = null;
            inner.CommandText = sql;
            inner.Connection = connection?.Inner;
            inner.Transaction = transaction?.Inner;
            return inner;
        }

        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }

        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }
    }
}
