/*
 * Supplies the base data provider with OleDb objects for an Access database. Every connection,
 * command, parameter, adapter and connection-string builder comes from the one factory the
 * constructor looks up. The provider keeps one shared connection, WTConnection. GetConnection
 * hands it out unless a new one is asked for, and ReleaseConnection closes only other connections
 * unless told otherwise. Type lookups map Jet type names and OleDb type codes onto DbTypesList by
 * position.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// The data provider of an Access (Jet/ACE) database, over the ADO.NET provider registered as
    /// System.Data.OleDb.
    /// </summary>
    public class WTOleDbDataProvider : WTDataProvider
    {
        /// <summary>OleDb's type codes and Jet's type names, in the order of DbTypesList.</summary>
        private static readonly int[] ProviderDbTypes = { 3, 16, 2, 11, 4, 5, 129, 200, 201, 130, 133, 7, 128, 204, 205, 202, 6, 72, 131 };
        /// <summary>
        /// Entry i of this array, of ProviderDbTypes and of DbTypesList describe one type, so the
        /// three must keep the same order and length; both arrays here hold 19 entries.
        /// </summary>
        private static readonly string[] TypeNames = { "LONG", "BYTE", "SHORT", "YESNO", "SINGLE", "DOUBLE", "CHAR", "VARCHAR", "MEMO", "TEXT", "DATE", "DATETIME", "BINARY", "VARBINARY", "LONGBINARY", "IMAGE", "CURRENCY", "GUID", "DECIMAL" };

        private readonly DbProviderFactory factory;
        private readonly string sysDBPath;

        protected WTOleDbDataProvider(string providerName, string serverPath, string sysDBPath, string wtUser, string password)
        {
            // The factory must be set first, because GetConnectionString below builds its string
            // through it.
            factory = GetFactory(providerName);
            Datasource = serverPath;
            this.sysDBPath = sysDBPath;
            UserId = wtUser;
            Password = password;
            WTConnection = factory.CreateConnection();
            // GetConnectionString is virtual, so a subclass's override runs here before that
            // subclass's constructor body; WTMSSQLDataProvider sets the string again once its own
            // fields are set.
            WTConnection.ConnectionString = GetConnectionString();
            WTConnection.StateChange += WTConnection_StateChange;
        }

        /// <summary>
        /// The ADO.NET provider registered under the name. The program's appSettings may map the
        /// name to another registered provider: Mono keeps System.Data.OleDb and
        /// System.Data.SqlClient for its own, so a stand-in is registered under a name of its own.
        /// </summary>
        internal static DbProviderFactory GetFactory(string providerName)
        {
            return DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[providerName] ?? providerName);
        }

        public static WTDataProvider GetInstance(string serverPath, string sysDBPath, string wtUser, string password, bool openConnectionImmediately)
        {
            return GetInstance<WTOleDbDataProvider>(serverPath, wtUser,
                () => new WTOleDbDataProvider("System.Data.OleDb", serverPath, sysDBPath, wtUser, password), openConnectionImmediately);
        }

        /// <summary>
        /// The provider of the Access database a linked table's source names.
        /// </summary>
        public static WTDataProvider GetInstanceFromLink(string source, bool openConnectionImmediately)
        {
            // A plain path, or the DBQ key of an ODBC string, gives the file, which is opened with
            // no system database and an empty logon.
            return GetInstance(new GenericDataSource(source).Datasource, null, "", "", openConnectionImmediately);
        }

        /// <summary>
        /// The file's length in bytes; FileInfo.Length throws for a missing file.
        /// </summary>
        public override long DBSize { get { return new FileInfo(Datasource).Length; } }

        public override DbConnection GetConnection(bool openConnection = true, bool enforceNewConnection = false)
        {
            var conn = WTConnection;
            // A new connection copies the shared one's string, so it reaches the same database
            // with the same logon but is opened and closed on its own.
            if (enforceNewConnection)
            {
                conn = factory.CreateConnection();
                conn.ConnectionString = WTConnection.ConnectionString;
            }
            if (openConnection && conn.State != ConnectionState.Open)
                conn.Open();
            return conn;
        }

        /// <summary>
        /// Closes a connection of its own; the provider's connection stays open unless asked.
        /// </summary>
        public override void ReleaseConnection(DbConnection conn, bool? enforceCloseConnection = null)
        {
            // With no choice given, a connection is closed only when it is not the shared one;
            // true closes even the shared one, and false keeps any connection open.
            if (enforceCloseConnection ?? conn != WTConnection)
                conn.Close();
        }

        public override DbCommand GetCommand(string sql, DbConnection conn = null, DbTransaction transaction = null)
        {
            var cmd = factory.CreateCommand();
            cmd.CommandText = sql;
            cmd.Connection = conn;
            cmd.Transaction = transaction;
            return cmd;
        }

        public override DbParameter GetDbParameter(string name, DbType dataType, int size, string srcColumn)
        {
            var p = factory.CreateParameter();
            p.ParameterName = name;
            p.DbType = dataType;
            p.Size = size;
            p.SourceColumn = srcColumn;
            return p;
        }

        public override DbParameter GetDbParameter(string name, object value)
        {
            var p = factory.CreateParameter();
            p.ParameterName = name;
            // A null value becomes DBNull.Value, so the parameter is sent as SQL NULL.
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public override DbDataAdapter GetDbDataAdapter(DbCommand dbCmd)
        {
            var adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = dbCmd;
            return adapter;
        }

        public override string GetConnectionString()
        {
            var csb = GetDbConnectionStringBuilder("");
            csb["Provider"] = CONN_OLEDB_PROVIDER_TOKEN;
            csb[CONN_PATH_TOKEN] = Datasource;
            // The system database, user and password keys are written only when set, so with an
            // empty logon the string holds just the provider and the path.
            if (!string.IsNullOrEmpty(sysDBPath))
                csb[CONN_SYSDB_TOKEN] = sysDBPath;
            if (!string.IsNullOrEmpty(UserId))
                csb[CONN_USERID_TOKEN] = UserId;
            if (!IsPasswordless)
                csb[CONN_PASSWORD_TOKEN] = Password;
            return csb.ConnectionString;
        }

        public override DbConnectionStringBuilder GetDbConnectionStringBuilder(string connString)
        {
            var csb = factory.CreateConnectionStringBuilder();
            csb.ConnectionString = connString;
            return csb;
        }

        public override DbType GetFieldTypeByName(string typeName)
        {
            // The name is matched ignoring case, so "memo" finds MEMO at position 8 and returns
            // DbTypesList[8]; an unknown name gives position -1, and the lookup throws.
            return DbTypesList[Array.FindIndex(TypeNames, n => n.Equals(typeName, StringComparison.OrdinalIgnoreCase))];
        }

        public override DbType GetFieldTypeByProviderDbType(object providerDbType)
        {
            // The code is converted to int first, so a boxed short or long also matches; 130 sits
            // at position 9 and gives DbTypesList[9], while an unknown code gives -1 and throws.
            return DbTypesList[Array.IndexOf(ProviderDbTypes, Convert.ToInt32(providerDbType))];
        }

        public override bool IsNullableField(object metaIsNullable)
        {
            // A null value reads as false.
            return Convert.ToBoolean(metaIsNullable);
        }
    }
}
