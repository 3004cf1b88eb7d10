/*
 * Reads a database path or a connection string into one Datasource and tells from its keys whether
 * it points at SQL Server, Oracle or an Access file. The builder is filled once, in the
 * constructor, and every property after that only reads its keys; a plain path leaves the builder
 * empty, so both server tests are false for it.
 */
using System;
using System.Data.Common;
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// What a database path or connection string (OleDb, or ODBC as a linked table records it)
    /// points at.
    /// </summary>
    public class GenericDataSource
    {
        private readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

        public GenericDataSource(string pathOrConnectionString)
        {
            var source = pathOrConnectionString ?? "";
            // Strips the five-character ODBC; prefix a linked table's Connect holds, so
            // "ODBC;DBQ=C:\a.mdb" parses like "DBQ=C:\a.mdb".
            if (source.StartsWith("ODBC;", StringComparison.OrdinalIgnoreCase))
                source = source.Substring(5);
            // Any text with an equals sign is parsed as a connection string, and the builder
            // throws on a malformed one.
            if (source.Contains("="))
            {
                builder.ConnectionString = source;
                // The first non-empty of the path, server and DBQ keys wins; with none, Datasource
                // is null, which File.Exists reads as a missing file.
                Datasource = Value(WTDataProvider.CONN_PATH_TOKEN) ?? Value(WTDataProvider.CONN_SERVER_TOKEN) ?? Value("DBQ");
            }
            else
                Datasource = source;
        }

        public string Datasource { get; }

        public bool IsSQL
        {
            get { return Value(WTDataProvider.CONN_SERVER_TOKEN) != null || Contains("Driver", "SQL Server") || Contains("Provider", "SQLOLEDB"); }
        }

        public bool IsOracle
        {
            get { return Contains("Driver", "Oracle") || Contains("Provider", "Oracle"); }
        }

        /// <summary>An Access database file that exists.</summary>
        public bool IsAccess
        {
            get { return !IsSQL && !IsOracle && File.Exists(Datasource); }
        }

        /// <summary>A database file that does not exist.</summary>
        public bool DataSourceNotFound
        {
            get { return !IsSQL && !IsOracle && !File.Exists(Datasource); }
        }

        private bool Contains(string key, string text)
        {
            return (Value(key) ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private string Value(string key)
        {
            return builder.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value?.ToString()) ? value.ToString() : null;
        }
    }
}
