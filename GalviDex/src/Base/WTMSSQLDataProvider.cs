using System.Data.Common;

namespace GalviDex.Base
{
    /// <summary>
    /// The data provider of a SQL Server database a table is linked to, over the ADO.NET provider
    /// registered as System.Data.SqlClient. Only the connection string differs from OleDb's.
    /// </summary>
    public class WTMSSQLDataProvider : WTOleDbDataProvider
    {
        private readonly string catalog;
        private readonly bool integratedSecurity;

        private WTMSSQLDataProvider(string server, string catalog, string user, string password, bool integratedSecurity)
            : base("System.Data.SqlClient", server, null, user, password)
        {
            this.catalog = catalog;
            this.integratedSecurity = integratedSecurity;
            WTConnection.ConnectionString = GetConnectionString();
        }

        /// <summary>
        /// The provider of the SQL Server database an ODBC link names (SERVER, DATABASE, UID, PWD,
        /// Trusted_Connection).
        /// </summary>
        public static new WTDataProvider GetInstanceFromLink(string source, bool openConnectionImmediately)
        {
            var odbc = new DbConnectionStringBuilder { ConnectionString = source.StartsWith("ODBC;") ? source.Substring(5) : source };
            string Value(string key) => odbc.TryGetValue(key, out var value) ? value.ToString() : "";
            return GetInstance<WTMSSQLDataProvider>(source, Value("UID"),
                () => new WTMSSQLDataProvider(Value("SERVER"), Value("DATABASE"), Value("UID"), Value("PWD"), Value("Trusted_Connection").ToLower() == "yes"),
                openConnectionImmediately);
        }

        public override long DBSize { get { return GetScalar<long>("SELECT SUM(CAST(size AS bigint)) * 8192 FROM sys.database_files"); } }

        public override string GetConnectionString()
        {
            var csb = GetDbConnectionStringBuilder("");
            csb[CONN_PATH_TOKEN] = Datasource;
            csb[CONN_CATALOG_TOKEN] = catalog;
            if (integratedSecurity)
                csb[CONN_TRUSTED_TOKEN] = "SSPI";
            else
            {
                csb[CONN_USERID_TOKEN] = UserId;
                csb[CONN_PASSWORD_TOKEN] = Password;
            }
            return csb.ConnectionString;
        }
    }
}
