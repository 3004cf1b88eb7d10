using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

namespace GalviDex.Tests
{
    public class DataProviderTests
    {
        /// <summary>A database file of its own for each test, made with SQLite (the stand-in's engine).</summary>
        private static string Database(string fileName, string sql)
        {
            // Every call gets its own GUID-named folder under the temp path, so no two tests share
            // a file; the file name is kept as given, extension included.
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "wtdata", Guid.NewGuid().ToString("N"))).FullName, fileName);
            using (var conn = new SqliteConnection("Data Source=" + path))
            using (var cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                // The whole script, several statements long, runs through this one
                // ExecuteNonQuery, and the connection is closed again before the path goes to the
                // provider.
                cmd.ExecuteNonQuery();
            }
            return path;
        }

        /// <summary>
        /// Shared fixture: WTData holds one row with version 7 and 3 and language DE; Tools has End
        /// mill (ID 1, 10.0, a 5-byte drawing) and Drill (ID 2, 8.5); Parts points twice at tool 1
        /// and once at tool 2; BigTools shows only End mill.
        /// </summary>
        private const string ToolsSql = @"
            CREATE TABLE WTData (MainVersion INTEGER, Version INTEGER, Release DATETIME, [Language] VARCHAR(10));
            INSERT INTO WTData VALUES (7, 3, '2024-05-17 00:00:00', 'DE');
            CREATE TABLE Tools (ID INTEGER PRIMARY KEY, Name VARCHAR(50) NOT NULL, Diameter DOUBLE, Drawing BLOB, Created DATETIME);
            INSERT INTO Tools VALUES (1, 'End mill', 10.0, x'0102030405', '2024-01-02 10:00:00');
            INSERT INTO Tools VALUES (2, 'Drill', 8.5, NULL, NULL);
            CREATE TABLE Parts (PartID INTEGER PRIMARY KEY, ToolID INTEGER, Note VARCHAR(20));
            INSERT INTO Parts VALUES (10, 1, 'holder'), (11, 1, 'insert'), (12, 2, 'collet');
            CREATE VIEW BigTools AS SELECT * FROM Tools WHERE Diameter > 9;";

        [Fact]
        public void QueriesAndCommandsRunWithAndWithoutParametersAndTransactions()
        {
            var dp = WTDataProvider.GetInstance(Database("tools.mdb", ToolsSql));
            Assert.Equal(2, dp.FillDataTable("SELECT * FROM Tools").Rows.Count);
            var created = new DateTime(2025, 3, 4, 5, 6, 7);
            // Placeholders are positional ?, so names and values are listed in the placeholders'
            // order; one row is added, and later counts see three tools.
            Assert.Equal(1, dp.ExecuteNonQuery("INSERT INTO Tools (ID, Name, Diameter, Created) VALUES (?, ?, ?, ?)",
                new[] { "@ID", "@Name", "@Diameter", "@Created" }, new object[] { 3, "Reamer", 6.0, created }));
            Assert.Equal(created, dp.FillDataTable("SELECT Created FROM Tools WHERE ID = ?", new[] { "@ID" }, new object[] { 3 }).Rows[0][0]);
            // COUNT(*) comes back as a long, so the expected value is 3L, not 3.
            Assert.Equal(3L, dp.ExecuteScalar("SELECT COUNT(*) FROM Tools"));
            // Two tools are now under 9, Drill (8.5) and Reamer (6.0); the test expects the first
            // row's value, Drill.
            Assert.Equal("Drill", dp.GetScalar<string>("SELECT Name FROM Tools WHERE Diameter < ?", new[] { "@d" }, new object[] { 9 }));
            Assert.Equal(-1, dp.GetScalar("SELECT ID FROM Tools WHERE ID = 99", -1));
            // MAX over no rows still yields one row holding NULL, which the test expects to count
            // as no value.
            Assert.False(dp.TryGetScalar("SELECT MAX(Diameter) FROM Tools WHERE ID > 99", out double none));
            Assert.True(dp.TryGetScalar("SELECT MAX(Diameter) FROM Tools", out double max));
            Assert.Equal(10.0, max);
            // Only the first row is read, ID 1 and its name, as a Tuple; the three-type overload
            // below returns a value tuple instead.
            Assert.Equal(Tuple.Create(1, "End mill"), dp.GetValues<int, string>("SELECT ID, Name FROM Tools ORDER BY ID"));
            Assert.Equal((2, "Drill", 8.5), dp.GetValues<int, string, double>("SELECT ID, Name, Diameter FROM Tools WHERE ID = 2"));
            using (var ds = dp.OpenDataset("SELECT Name FROM Tools WHERE ID > ?", new[] { "@ID" }, new object[] { 1 }))
                Assert.Equal(new object[] { "Drill", "Reamer" }, ds.DefaultTable.AsEnumerable().Select(r => r[0]).ToArray());

            var conn = dp.GetConnection();
            // The transaction is begun on the provider's own connection and committed by this
            // call, so the next query, made outside it, sees 12.
            dp.ExecuteNonQuery("UPDATE Tools SET Diameter = 12 WHERE ID = 1", conn, conn.BeginTransaction(), commitTransaction: true);
            Assert.Equal(12.0, dp.GetScalar<double>("SELECT Diameter FROM Tools WHERE ID = 1"));

            var transaction = conn.BeginTransaction();
            dp.ExecuteNonQuery("UPDATE Tools SET Diameter = 20 WHERE ID = 1", transaction: transaction);
            // ID 1 already exists, so the insert breaks the primary key; the message must report
            // the rollback and quote the failing SQL.
            var failure = Assert.Throws<WTDataProviderException>(() => dp.ExecuteNonQuery("INSERT INTO Tools (ID) VALUES (1)", transaction: transaction, commitTransaction: true));
            Assert.Contains("transaction rolled back", failure.Message);
            Assert.Contains("INSERT INTO Tools (ID) VALUES (1)", failure.Message);
            // Still 12, not 20: the rollback also undid the earlier update made in the same
            // transaction.
            Assert.Equal(12.0, dp.GetScalar<double>("SELECT Diameter FROM Tools WHERE ID = 1"));
        }

        [Fact]
        public void FailingQueriesNameTheQuery()
        {
            var dp = WTDataProvider.GetInstance(Database("tools.mdb", ToolsSql));
            // Failures surface as WTDataBoundException with the failing SQL in the message.
            Assert.Contains("SELECT * FROM Nowhere", Assert.Throws<WTDataBoundException>(() => dp.FillDataTable("SELECT * FROM Nowhere")).Message);
            Assert.Contains("SELECT Nothing FROM Tools", Assert.Throws<WTDataBoundException>(() => dp.ExecuteScalar("SELECT Nothing FROM Tools")).Message);
            Assert.StartsWith("WTOleDbDataProvider.GetSchema does not support", Assert.Throws<NotImplementedException>(() => dp.GetSchema(WTDataProvider.DbSchemaTarget.ForeignKeys)).Message);
        }

        [Fact]
        public void VersionDateAndLanguageComeFromWTDataAndThePasswordIsMasked()
        {
            var path = Database("tools.mdb", ToolsSql);
            // The second argument is the workgroup file, none here.
            var dp = WTDataProvider.GetInstance(path, null, "admin", "secret");
            // The version is built from WTData's MainVersion and Version, 7 and 3; DBDate and
            // Language come from the same row.
            Assert.Equal(new Version(7, 3), dp.Version);
            Assert.Equal(new DateTime(2024, 5, 17), dp.DBDate);
            Assert.Equal("DE", dp.Language);
            // DisplayName shows the password only as five asterisks.
            Assert.Contains("Password=*****", dp.DisplayName);
            Assert.DoesNotContain("secret", dp.DisplayName);
            Assert.Equal(new FileInfo(path).Length, dp.DBSize);
        }

        [Fact]
        public void SchemaAndMetadataDescribeTheDatabase()
        {
            // Holders adds the declared types TEXT, REAL and INTEGER for the parameter-type check
            // at the end.
            var dp = WTDataProvider.GetInstance(Database("tools.mdb", ToolsSql + "CREATE TABLE Holders (ID INTEGER PRIMARY KEY, Name TEXT NOT NULL, Diameter REAL, Teeth INTEGER);"));
            // Table names match in any case, and a view does not count as a table.
            Assert.True(dp.TableExists("tools"));
            Assert.False(dp.TableExists("BigTools"));
            Assert.True(dp.ViewExists("BigTools"));
            // Missing names are dropped and the others come back in their stored spelling; sorting
            // descending fixes the order, Tools before Parts.
            Assert.Equal(new[] { "Tools", "Parts" }, dp.ExcludeMissingTables(new[] { "TOOLS", "Missing", "parts" }).OrderByDescending(t => t));
            Assert.Equal(new[] { "ID", "Name", "Diameter", "Drawing", "Created" }, dp.GetColumns("Tools"));
            Assert.Equal(new[] { "ID" }, dp.GetPrimaryKeys("Tools").ToArray());
            Assert.Equal("Name", dp.GetFieldProperties("Tools", "Name")["ColumnName"]);
            dp.ExecuteNonQuery("DROP TABLE Parts");
            Assert.Contains(dp.GetSchema(WTDataProvider.DbSchemaTarget.Columns, "Tools").AsEnumerable(), r => (string)r["COLUMN_NAME"] == "Diameter");

            dp.CreateView("SmallTools", "SELECT * FROM Tools WHERE Diameter < 9");
            // The second CreateView under the same name must replace the first: under 5 matches no
            // tool (10.0, 8.5), while under 9 would return Drill.
            dp.CreateView("SmallTools", "SELECT * FROM Tools WHERE Diameter < 5");
            Assert.Equal(0, dp.FillDataTable("SELECT * FROM SmallTools").Rows.Count);

            var cmd = dp.GetCommand("UPDATE Tools SET Name = ?, Created = ? WHERE ID = 1");
            // [Name] must become @Name; Name is VARCHAR(50) NOT NULL, giving String, size 50, not
            // nullable, and Created is DATETIME without NOT NULL, giving DateTime, nullable.
            dp.AddCommandParameters(cmd, "Tools", new[] { "[Name]", "Created" });
            Assert.Equal(new[] { "@Name", "@Created" }, cmd.Parameters.Cast<DbParameter>().Select(p => p.ParameterName));
            Assert.Equal(new[] { DbType.String, DbType.DateTime }, cmd.Parameters.Cast<DbParameter>().Select(p => p.DbType).ToArray());
            Assert.Equal(50, cmd.Parameters[0].Size);
            Assert.False(cmd.Parameters[0].IsNullable);
            Assert.True(cmd.Parameters[1].IsNullable);
            Assert.Throws<WTDataProviderException>(() => dp.AddCommandParameters(cmd, "Tools", new[] { "Missing" }));
            // resetBeforeAdding drops the two earlier parameters; TEXT, REAL and INTEGER are
            // expected as String, Single and Int32.
            dp.AddCommandParameters(cmd, "Holders", new[] { "Name", "Diameter", "Teeth" }, resetBeforeAdding: true);
            Assert.Equal(new[] { DbType.String, DbType.Single, DbType.Int32 }, cmd.Parameters.Cast<DbParameter>().Select(p => p.DbType).ToArray());
        }

        [Fact]
        public void TableDataTransfersAndReferencesAreCounted()
        {
            // OldTools has ID 2, already in Tools, ID 5, which is not, and a Maker column that
            // Tools lacks.
            var dp = WTDataProvider.GetInstance(Database("tools.mdb", ToolsSql +
                "CREATE TABLE OldTools (ID INTEGER, Name VARCHAR(50), Maker VARCHAR(20)); INSERT INTO OldTools VALUES (2, 'Drill', 'X'), (5, 'Tap', 'Y');"));
            // Keyed on ID, only ID 5 adds a row: names by ID read End mill, Drill, Tap, and the
            // count is 3.
            dp.TransferTableData("OldTools", "Tools", primaryField: "ID");
            Assert.Equal(new object[] { "End mill", "Drill", "Tap" }, dp.FillDataTable("SELECT Name FROM Tools ORDER BY ID").AsEnumerable().Select(r => r[0]).ToArray());
            Assert.Equal(3, dp.GetAllRecordsCount("Tools"));

            Assert.True(dp.HasReferences("Parts", "ToolID", 1));
            Assert.False(dp.HasReferences("Parts", "ToolID", 5));
            Assert.Equal(2, dp.NumberOfReferences("Parts", "ToolID", 1));
            Assert.Equal(new List<string> { "holder", "insert" }, dp.ListOfReferences("Parts", "ToolID", 1, "Note"));
            // The largest record: 'End mill' (8) + 5 drawing bytes, and ID, Diameter, Created as 8 bytes each.
            Assert.Equal(8UL + 5 + 3 * 8, dp.GetMaxRecordDataLength("Tools"));
        }

        [Fact]
        public void LinkedTablesOpenTheirSourcesAndAMissingSourceIsReported()
        {
            // Two back ends from the same script, told apart by language: DE in the Access-style
            // file, EN in the file standing for SQL Server.
            var access = Database("backend.mdb", ToolsSql);
            var sql = Database("sqlserver.db", ToolsSql.Replace("'DE'", "'EN'"));
            // The front file holds only MSysObjects with four links: WTData by Database path,
            // Tools by an ODBC string whose DATABASE names the second file, Gone to a file that
            // does not exist, and Retired to a back end with no Retired table.
            var front = WTDataProvider.GetInstance(Database("front.mdb",
                "CREATE TABLE MSysObjects (Name VARCHAR(255), Type INTEGER, [Database] VARCHAR(255), [Connect] VARCHAR(255));" +
                $"INSERT INTO MSysObjects VALUES ('WTData', 6, '{access}', ''), ('Tools', 4, NULL, 'ODBC;DRIVER=SQL Server;SERVER=(local);DATABASE={sql};Trusted_Connection=Yes')," +
                $"('Gone', 6, '/nowhere/gone.mdb', ''), ('Retired', 6, '{access}', '');"));

            Assert.True(front.TableExists("WTData", checkColumns: false));
            Assert.True(front.TableExists("WTData"));
            // Neither the missing file nor the missing target table may count as a table.
            Assert.False(front.TableExists("Gone"));
            Assert.False(front.TableExists("Retired"));
            // With no name, the test expects the Access back end, already connected, language DE.
            var backend = front.GetInstanceForLink();
            Assert.IsType<WTOleDbDataProvider>(backend);
            Assert.Equal("DE", backend.Language);
            Assert.True(backend.IsConnectionActive);

            // The ODBC link yields a SQL Server provider not yet connected when asked; Language is
            // read only afterwards, and the DATABASE value becomes its Initial Catalog.
            var server = front.GetInstanceForLink("Tools");
            Assert.IsType<WTMSSQLDataProvider>(server);
            Assert.False(server.IsConnectionActive);
            Assert.Equal("EN", server.Language);
            Assert.Contains("Initial Catalog=" + sql, server.ConnectionString);

            // A link to a missing file throws FileNotFoundException that names the link's path.
            Assert.Equal("/nowhere/gone.mdb", Assert.Throws<FileNotFoundException>(() => front.GetInstanceForLink("Gone")).FileName);
        }

        [Fact]
        public void LanriNorLogonAsksForThePasswordStoresItEncipheredAndRestoresIt()
        {
            // The workgroup's MSysAccounts table holds admin with password secret.
            var workgroup = Database("system.mdw", "CREATE TABLE MSysAccounts (Name VARCHAR(20), Password VARCHAR(20)); INSERT INTO MSysAccounts VALUES ('admin', 'secret');");
            var path = Path.Combine(Path.GetDirectoryName(workgroup), "LanriNor.mde");
            // The database is copied to LanriNor.mde beside the workgroup file; its LanriNor row,
            // 5 and 2, is expected back as WTVersion 5.2.
            File.Copy(Database("x.mde", "CREATE TABLE LanriNor (MainVersion INTEGER, Version INTEGER); INSERT INTO LanriNor VALUES (5, 2);"), path);
            const string key = @"HKEY_CURRENT_USER\Software\LanriNor\OBRETIX-Tech";
            // The stored connection string starts empty, so the first logon has none to fall back
            // on.
            Registry.SetValue(key, "DbConnectionString", "");

            EventHandler typing = null;
            // The handler refers to itself so that it can take itself off Application.Idle once it
            // has typed.
            typing = (_, __) => TypeIntoLogin("secret", typing);
            Application.Idle += typing;
            // The password given is wrong, so the test expects the login dialog, where the Idle
            // handler types the right one.
            var dp = WTDataProvider.GetInstance(path, workgroup, "admin", "wrong", true);
            Assert.True(dp.IsConnectionActive);
            Assert.Equal(new Version(5, 2), WTDataProvider.WTVersion);

            var stored = (string)Registry.GetValue(key, "DbConnectionString", null);
            // The stored Password must differ from secret yet decipher to it.
            var password = new DbConnectionStringBuilder { ConnectionString = stored }["Password"].ToString();
            Assert.NotEqual("secret", password);
            Assert.Equal("secret", SymmetricCipher.Decipher(password));

            // No typing handler is attached now, so this logon, as Admin in other case with no
            // password, must succeed from the stored password alone.
            var restored = WTDataProvider.GetInstance(path, workgroup, "Admin", "", true);
            Assert.True(restored.IsConnectionActive);
            Assert.Contains("Password=secret", restored.ConnectionString);
        }

        /// <summary>Once the login dialog is shown, types the password and presses OK, as a user does.</summary>
        private static void TypeIntoLogin(string password, EventHandler typing)
        {
            // Idle fires many times; until a visible WTLogin form is open, each call does nothing.
            var login = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "WTLogin");
            if (login == null)
                return;
            // Unsubscribing first means the password is typed and OK pressed only once.
            Application.Idle -= typing;
            // Find with false searches only the form's direct controls, and [0] throws if the
            // control is absent.
            login.Controls.Find("txtPassword", false)[0].Text = password;
            ((Button)login.Controls.Find("btnOk", false)[0]).PerformClick();
        }
    }
}
