// Stand-in schema collections (see JetSqliteFactory.cs), with Jet's column names and OleDb's type
// codes.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetSqlite
{
    internal static class Schema
    {
        /// <summary>Every table and view; the link rows of MSysObjects as LINK or PASS-THROUGH.</summary>
        public static DataTable Tables(SqliteConnection conn)
        {
            // OleDb's Tables collection also carries catalog, schema, GUID, description and date
            // columns; this stub fills only TABLE_NAME and TABLE_TYPE.
            var result = new DataTable("Tables");
            result.Columns.Add("TABLE_NAME");
            result.Columns.Add("TABLE_TYPE");
            foreach (DataRow row in Query(conn, "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'").Rows)
            {
                var name = (string)row["name"];
                var type = (string)row["type"] == "view" ? "VIEW" : name.StartsWith("MSys", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE" : "TABLE";
                result.Rows.Add(name, type);
            }
            if (result.AsEnumerable().Any(r => (string)r["TABLE_NAME"] == "MSysObjects"))
                foreach (DataRow row in Query(conn, "SELECT Name, Type FROM MSysObjects WHERE Type IN (4, 6)").Rows)
                    result.Rows.Add(row["Name"], Convert.ToInt32(row["Type"]) == 6 ? "LINK" : "PASS-THROUGH");
            return result;
        }

        /// <summary>
        /// Jet reads a linked table from the database the link names (Database, else the ODBC
        /// string's DATABASE): each such link of MSysObjects whose database is there becomes a
        /// temporary view of the table of its name in that database.
        /// </summary>
        public static void AttachLinks(SqliteConnection conn)
        {
            if (Query(conn, "SELECT name FROM sqlite_master WHERE name = 'MSysObjects'").Rows.Count == 0)
                return;
            var links = Query(conn, "SELECT Name, [Database], [Connect] FROM MSysObjects WHERE Type IN (4, 6)").Rows;
            for (var i = 0; i < links.Count; i++)
            {
                var database = Convert.ToString(links[i]["Database"]);
                if (database.Length == 0)
                    database = Regex.Match(Convert.ToString(links[i]["Connect"]), "DATABASE=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
                if (!File.Exists(database))
                    continue;
                using (var cmd = new SqliteCommand("ATTACH DATABASE @database AS link" + i, conn))
                {
                    cmd.Parameters.AddWithValue("@database", database);
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new SqliteCommand("CREATE TEMP VIEW [" + links[i]["Name"] + "] AS SELECT * FROM link" + i + ".[" + links[i]["Name"] + "]", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        public static DataTable Columns(SqliteConnection conn, string table, string column)
        {
            // OleDb's Columns collection has many more columns, such as TABLE_CATALOG,
            // COLUMN_DEFAULT and NUMERIC_PRECISION; this stub fills only these six.
            var result = new DataTable("Columns");
            result.Columns.Add("TABLE_NAME");
            result.Columns.Add("COLUMN_NAME");
            result.Columns.Add("ORDINAL_POSITION", typeof(long));
            result.Columns.Add("IS_NULLABLE", typeof(bool));
            result.Columns.Add("DATA_TYPE", typeof(int));
            result.Columns.Add("CHARACTER_MAXIMUM_LENGTH", typeof(long));
            foreach (var name in TableNames(conn, table))
                foreach (DataRow row in Query(conn, "PRAGMA table_info([" + name + "])").Rows)
                {
                    if (column != null && !column.Equals((string)row["name"], StringComparison.OrdinalIgnoreCase))
                        continue;
                    var declared = Convert.ToString(row["type"]).ToUpperInvariant();
                    var length = Regex.Match(declared, @"\((\d+)\)");
                    result.Rows.Add(name, row["name"], Convert.ToInt64(row["cid"]) + 1,
                        Convert.ToInt64(row["notnull"]) == 0 && Convert.ToInt64(row["pk"]) == 0,
                        OleDbType(declared), length.Success ? (object)long.Parse(length.Groups[1].Value) : DBNull.Value);
                }
            return result;
        }

        /// <summary>The indexes of the tables, one row a column; the primary key as PrimaryKey.</summary>
        public static DataTable Indexes(SqliteConnection conn, string table, string column, bool primaryKeysOnly)
        {
            // OleDb's Indexes collection also has catalog, ordinal and clustering columns, among
            // others; this stub fills only these five.
            var result = new DataTable("Indexes");
            result.Columns.Add("TABLE_NAME");
            result.Columns.Add("INDEX_NAME");
            result.Columns.Add("PRIMARY_KEY", typeof(bool));
            result.Columns.Add("UNIQUE", typeof(bool));
            result.Columns.Add("COLUMN_NAME");
            foreach (var name in TableNames(conn, table))
            {
                foreach (DataRow row in Query(conn, "PRAGMA table_info([" + name + "])").Rows)
                    if (Convert.ToInt64(row["pk"]) > 0)
                        result.Rows.Add(name, "PrimaryKey", true, true, row["name"]);
                if (!primaryKeysOnly)
                    foreach (DataRow index in Query(conn, "PRAGMA index_list([" + name + "])").Rows)
                        if ((string)index["origin"] != "pk")
                            foreach (DataRow info in Query(conn, "PRAGMA index_info([" + index["name"] + "])").Rows)
                                result.Rows.Add(name, index["name"], false, Convert.ToInt64(index["unique"]) == 1, info["name"]);
            }
            if (column != null)
                foreach (var row in result.AsEnumerable().Where(r => !column.Equals((string)r["COLUMN_NAME"], StringComparison.OrdinalIgnoreCase)).ToList())
                    result.Rows.Remove(row);
            return result;
        }

        /// <summary>OleDb's type code for a declared SQLite type.</summary>
        private static int OleDbType(string declared)
        {
            if (declared.Contains("INT") && !declared.Contains("SMALL") && !declared.Contains("TINY")) return 3;
            if (declared.Contains("SMALLINT")) return 2;
            if (declared.Contains("TINYINT") || declared.Contains("BYTE")) return 16;
            if (declared.Contains("BIT") || declared.Contains("BOOL") || declared.Contains("YESNO")) return 11;
            if (declared.Contains("REAL") || declared.Contains("SINGLE")) return 4;
            if (declared.Contains("DOUBLE") || declared.Contains("FLOAT")) return 5;
            if (declared.Contains("DATETIME") || declared.Contains("TIMESTAMP")) return 7;
            if (declared.Contains("DATE")) return 133;
            if (declared.Contains("BLOB") || declared.Contains("BINARY") || declared.Contains("IMAGE")) return 205;
            if (declared.Contains("CURRENCY") || declared.Contains("MONEY")) return 6;
            if (declared.Contains("GUID")) return 72;
            if (declared.Contains("DECIMAL") || declared.Contains("NUMERIC")) return 131;
            return 130;
        }

        private static string[] TableNames(SqliteConnection conn, string table)
        {
            return table != null ? new[] { table } : Query(conn, "SELECT name FROM sqlite_master WHERE type = 'table'").AsEnumerable().Select(r => (string)r["name"]).ToArray();
        }

        private static DataTable Query(SqliteConnection conn, string sql)
        {
            var result = new DataTable();
            using (var adapter = new SqliteDataAdapter(sql, conn))
                adapter.Fill(result);
            return result;
        }
    }
}
