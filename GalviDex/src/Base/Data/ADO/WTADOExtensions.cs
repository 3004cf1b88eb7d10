using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace GalviDex.Base.Data.ADO
{
    public static class WTADOExtensions
    {
        /// <summary>
        /// The source of a linked table as Jet records it in the database's MSysObjects: the
        /// linked database's path, else the connect string (ODBC); null for a table that is no
        /// link.
        /// </summary>
        public static string GetTableLink(string datasource, string tableName)
        {
            var factory = WTOleDbDataProvider.GetFactory("System.Data.OleDb");
            using (var conn = factory.CreateConnection())
            using (var cmd = factory.CreateCommand())
            {
                var csb = factory.CreateConnectionStringBuilder();
                csb["Provider"] = WTDataProvider.CONN_OLEDB_PROVIDER_TOKEN;
                csb[WTDataProvider.CONN_PATH_TOKEN] = datasource;
                conn.ConnectionString = csb.ConnectionString;
                cmd.Connection = conn;
                cmd.CommandText = "SELECT [Database], [Connect] FROM MSysObjects WHERE [Name] = ?";
                var name = factory.CreateParameter();
                name.Value = tableName;
                cmd.Parameters.Add(name);
                conn.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    var database = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    return database.Length > 0 ? database : reader.IsDBNull(1) ? null : reader.GetString(1);
                }
            }
        }

        /// <summary>
        /// The command text with its parameter values; with their types when asked.
        /// </summary>
        public static string HumanReadableToString(this DbCommand cmd, bool withTypes)
        {
            var parameters = cmd.Parameters.Cast<DbParameter>()
                .Select(p => $"{p.ParameterName}='{(p.Value == null || p.Value == DBNull.Value ? "null" : p.Value)}'" + (withTypes ? $" ({p.DbType})" : ""));
            return $"'{cmd.CommandText}'" + (cmd.Parameters.Count > 0 ? " <" + string.Join(", ", parameters) + ">" : "");
        }

        public static string AsString(this DbCommand cmd)
        {
            return cmd.HumanReadableToString(true);
        }
    }
}
