/*
 * Provides the shared base for database providers. It holds one DbConnection, mirrors that
 * connection's state through a StateChange handler, and builds every command, parameter and
 * adapter through GetCommand, GetDbParameter and GetDbDataAdapter, which inheritors override. The
 * static GetInstance<T> pools providers by provider type, location and user and opens them on
 * request. For a source ending in LanriNor.mde it runs TestConnection, which restores a connection
 * string saved in the registry, retries logon with a login dialog, and saves a working string with
 * its password enciphered. The Execute, Fill and schema methods borrow a connection through
 * GetConnection/ReleaseConnection when none is given, or use a given transaction's connection and
 * commit or roll back only when asked. ExecuteNonQuery, ExecuteScalar and FillDataTable run inside
 * GetLock, while column lists and link sources are cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using LanriNor;
using LanriNor.Utils;
using System.Linq;
using System.Text.RegularExpressions;
using LanriNor.CompositeControls.AppUtilForms;
using System.Windows.Forms;
using static LanriNor.Utils.Reflection;
using GalviDex.Base.Data.ADO;
using NLog;
using System.Reflection;
using Microsoft.Win32;
using MetaInfo.Types;

namespace GalviDex.Base
{
    /// <summary>
    /// Base for the concrete providers. Query execution here depends on overrides of GetCommand,
    /// GetDbParameter, GetDbDataAdapter, GetConnection, ReleaseConnection, GetConnectionString and
    /// GetDbConnectionStringBuilder, all of which throw NotImplementedException in this class.
    /// </summary>
    public abstract class WTDataProvider : ConnectionData, IDisposable
    {
        /// <summary>
        /// One logger for the class, named after the declaring type; it is used for trace output of
        /// loaded queries and for warnings about registry and decryption problems.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Connection constants
        private const string CONN_JetOLEDB_PROVIDER_TOKEN = "Microsoft.Jet.OLEDB.4.0";
        private const string CONN_AceOLEDB_PROVIDER_TOKEN = "Microsoft.ACE.OLEDB.12.0";

        /// <summary>
        /// Registry key holding application settings such as the OLE DB provider token;
        /// ConnRegistryPath below is where TestConnection saves and restores connection strings.
        /// </summary>
        private const string AppRegistryPath = @"HKEY_CURRENT_USER\Software\LanriNor\LanriNor";
        private const string ConnRegistryPath = @"HKEY_CURRENT_USER\Software\LanriNor\OBRETIX-Tech";

        private const string OleDbProviderTokenRegValueName = "OleDbProviderToken";
        /// <summary>
        /// Read from the registry on every access, with no caching, so a changed registry value
        /// takes effect on the next read.
        /// </summary>
        public static string CONN_OLEDB_PROVIDER_TOKEN
        {
            get
            {
                var val = Convert.ToString(WTDataExchange.GetRegistry(AppRegistryPath, OleDbProviderTokenRegValueName, ""));
                // A missing, empty or whitespace-only registry value falls back to the Jet
                // provider token.
                return string.IsNullOrWhiteSpace(val) ? CONN_JetOLEDB_PROVIDER_TOKEN : val;
            }
        }
        /// <summary>
        /// Keyword names used when reading or rewriting connection strings; CONN_PASSWORD_TOKEN is
        /// also the key whose value is enciphered before the string goes into the registry.
        /// </summary>
        public const string CONN_SYSDB_TOKEN = "Jet OLEDB:System Database";
        public const string CONN_PATH_TOKEN = "Data Source";
        public const string CONN_SERVER_TOKEN = "Server";
        public const string CONN_USERID_TOKEN = "User ID";
        public const string CONN_PASSWORD_TOKEN = "Password";
        public const string CONN_CATALOG_TOKEN = "Initial Catalog";
        public const string CONN_TRUSTED_TOKEN = "Integrated Security";
        const char CONN_TOKEN_WRAPPER_CHAR = '\'';
        const char CONN_TOKEN_CLOSING_CHAR = ';';

        /// <summary>
        /// Bounds the TestConnection loop. Because the EncryptedErrorCode branch breaks on the last
        /// pass, the login dialog is shown at most three times before the "maximum number of logon
        /// attempts" exception is thrown.
        /// </summary>
        private const int MaxLogonAttempts = 4;
        /// <summary>
        /// Compared with DbException.ErrorCode in TestConnection. A match means the open failed on
        /// logon, and the password is then cleared before the next attempt.
        /// </summary>
        private const int LogonFailedErrorCode = -2147467259;
        /// <summary>
        /// Compared with DbException.ErrorCode in TestConnection. A match leads to the login dialog
        /// so the user can enter other credentials.
        /// </summary>
        private const int EncryptedErrorCode = -2147217843;
        #endregion
        #region Db constants
        /// <summary>
        /// Name of the table that GetFieldValue looks up in a DataSet, and of the extra column-type
        /// table that oracleCustomTypeCast adds.
        /// </summary>
        public const string TABLE_NAME = "WTTable";
        #endregion

        /// <summary>
        /// Written only by NotifyThatConnectionStateChanged. Until WTConnection_StateChange is
        /// attached to the connection's StateChange event, it keeps its default value Closed and
        /// IsConnectionActive stays false.
        /// </summary>
        protected ConnectionState ConnectionState;
        /// <summary>
        /// Matches the number of entries in DbTypesList (19).
        /// </summary>
        protected const int DbTypesLen = 19;
        /// <summary>
        /// Positional list of 19 DbType values. String and Binary each appear four times, so a
        /// search by value finds only the first position of such a type.
        /// </summary>
        protected static List<DbType> DbTypesList = new List<DbType>{
                            DbType.Int32,
                            DbType.SByte,
                            DbType.Int16,
                            DbType.Boolean,
                            DbType.Single,
                            DbType.Double,
                            DbType.String,
                            DbType.String,
                            DbType.String,
                            DbType.String,
                            DbType.Date,
                            DbType.DateTime,
                            DbType.Binary,
                            DbType.Binary,
                            DbType.Binary,
                            DbType.Binary,
                            DbType.Currency,
                            DbType.Guid,
                            DbType.Decimal
        };
        /// <summary>
        /// Size of the database, as each provider computes it.
        /// </summary>
        public abstract long DBSize { get; }
        #region Connection members & methods
        /// <summary>
        /// Registry value name under ConnRegistryPath that is used to store and read the saved
        /// connection string; an override gives a provider its own entry.
        /// </summary>
        protected virtual string CONN_STRING_REGISTRY_KEYNAME => "DbConnectionString";
        /// <summary>
        /// Wildcard character for LIKE patterns; providers with another wildcard override it.
        /// </summary>
        public virtual string SqlWildcardString { get { return "%"; } }

        /// <summary>
        /// Alias for Datasource from ConnectionData, so setting ServerPath changes the data source
        /// used by getLinkSource and IsLanriNor.
        /// </summary>
        public virtual string ServerPath 
        { 
            get { return Datasource; }
            set { Datasource = value; }
        }
        /// <summary>
        /// True as soon as a path is set; it does not check that the file or server is reachable.
        /// </summary>
        public virtual bool ServerExists { get { return !string.IsNullOrEmpty(ServerPath); } }

        /// <summary>
        /// Masks the password for display. The pattern needs a semicolon before the PWD or Password
        /// key and replaces the value up to the next semicolon, so "Data Source=a.mdb;PWD=x;User
        /// ID=u" becomes "Data Source=a.mdb;Password=*****;User ID=u".
        /// </summary>
        public string DisplayName { get { return Regex.Replace(ConnectionString, ";(PWD|Password)=[^;]*", ";Password=*****"); } }
        public string ShortDisplayName { get { return Datasource; } }

        /// <summary>
        /// Backing field for the single connection this provider owns; inheritors assign it through
        /// the protected setter.
        /// </summary>
        DbConnection _WTConnection;
        public DbConnection WTConnection { 
            get { return _WTConnection; }
            protected set { _WTConnection = value; } 
        }
        /// <summary>
        /// Reads the live connection's string, so WTConnection must be assigned first; after
        /// TestConnection it is the string that was actually used to open.
        /// </summary>
        public string ConnectionString { get { return WTConnection.ConnectionString; } }
        /// <summary>
        /// Set by GetInstanceForLink to the source path of the link the provider was created from.
        /// </summary>
        public string ConnectionStringFromLinkSource { get; set; }

        /// <summary>
        /// Contract used by every method below that receives no connection: it obtains one here,
        /// then returns it through ReleaseConnection in a finally block. Inheritors decide whether
        /// that means pooling, reuse of WTConnection or a new connection.
        /// </summary>
        public virtual DbConnection GetConnection(bool openConnection = true, bool enforceNewConnection = false)
        {
            throw new NotImplementedException(string.Format("GetConnection must be implemented in {0}", GetType().Name));
        }
        /// <summary>
        /// Counterpart of GetConnection, called once for each connection a method obtained itself;
        /// connections passed in by callers are never released here.
        /// </summary>
        public virtual void ReleaseConnection(DbConnection conn, bool? enforceCloseConnection = null) 
        {
            throw new NotImplementedException(string.Format("ReleaseConnection must be implemented in {0}", GetType().Name));
        }

        #endregion Connection members & methods
        #region OBRETIX's DB members & methods
        /// <summary>
        /// Alias for UserId from ConnectionData; TestConnection sets it to the user name it was
        /// given before the first open attempt.
        /// </summary>
        public string WTUser { get { return UserId; } set { UserId = value; } }
        DBMetaConfigReader _DBMetaCfg;
        /// <summary>
        /// Created on first read as a DBMetaSchemaConfigReader bound to this provider and kept for
        /// the life of the instance; OpenConnection reads IsOracle from it right after opening.
        /// </summary>
        public DBMetaConfigReader DBMetaCfg
        {
            get {
                if (_DBMetaCfg == null) 
                    _DBMetaCfg = new DBMetaSchemaConfigReader(this);
                return _DBMetaCfg; 
            }
         }
        /// <summary>
        /// Set from DBMetaCfg.IsOracle each time OpenConnection opens the connection; OpenDataset
        /// checks it to decide whether to add the column-type table.
        /// </summary>
        public bool IsOracle { get; set; }
        Version _Version;
        /// <summary>
        /// Version, DBDate and Language share one loader. The first read of any of them runs the
        /// WTData query once and fills all three.
        /// </summary>
        public Version Version { 
            get {
                if (_Version == null) { 
                    GetVersionDateAndLanguage();
                }
                return _Version;
            }
        }
        DateTime _DBDate;
        public DateTime DBDate
        {
            get {
                // The check is against default(DateTime). If the stored Release value is that
                // default, every read of DBDate runs the query again.
                if (_DBDate == default(DateTime)) {
                    GetVersionDateAndLanguage();
                }
                return _DBDate;
            }
        }
        string _Language;
        public string Language
        {
            get {
                // An empty Language value in WTData likewise makes each read run the query again.
                if (string.IsNullOrEmpty(_Language)) {
                    GetVersionDateAndLanguage();
                }
                return _Language;
            }
        }
        /// <summary>
        /// Reads MainVersion, Version, Release and Language from WTData through FillDataTable and
        /// the FValue extension. For example, MainVersion 3 and Version 12 give Version 3.12. A
        /// failing query throws before any of the three cached fields is changed.
        /// </summary>
        private void GetVersionDateAndLanguage()
        {
            int MainVersion = 0;
            int Version = 0;
            DateTime Release;
            string Language = "";
            using (DataTable dt = FillDataTable(@"SELECT MainVersion, Version, Release, [Language] FROM WTData"))
            {
                MainVersion = dt.FValue<int>("MainVersion");
                Version = dt.FValue<int>("Version");
                Release = dt.FValue<DateTime>("Release");
                Language = dt.FValue<string>("Language");
            }
            _Version = new Version(MainVersion, Version);
            _DBDate = Release;
            _Language = Language;
        }
        /// <summary>
        /// Static, so one value is shared by every provider instance; GetInstance&lt;T&gt; and
        /// SetWTVersion fill it.
        /// </summary>
        public static Version WTVersion { get { return _WTVersion; } set { _WTVersion = value; } }
        /// <summary>
        /// Case-sensitive suffix test on ServerPath, so a path ending in "lanrinor.mde" does not
        /// count; ServerPath must not be null.
        /// </summary>
        internal bool IsLanriNor { get { return ServerPath.EndsWith("LanriNor.mde"); } }
        /// <summary>
        /// Fills the static WTVersion once from the LanriNor table of a LanriNor.mde source; later
        /// calls on any instance do nothing while it is set.
        /// </summary>
        internal void SetWTVersion()
        {
            if (IsLanriNor)
            {
                if (_WTVersion == null)
                {
                    int MainVersion = 0;
                    int Version = 0;
                    try
                    {
                        // MainVersion 2 and Version 5 here become WTVersion 2.5.
                        using (DataTable dt = FillDataTable(@"SELECT MainVersion, Version FROM LanriNor"))
                        {
                            MainVersion = dt.FValue<int>("MainVersion");
                            Version = dt.FValue<int>("Version");
                        }
                    }
                    catch (Exception e)
                    {
                        // The failure is written to the console and rethrown, so _WTVersion stays
                        // null and the next LanriNor provider will try the query again.
                        WTDebug.Exception2Console(e, true);
                        throw;
                    }
                    _WTVersion = new Version(MainVersion, Version);
                }
            }
            else
            {
                // Only a LanriNor.mde data source has the LanriNor table this query reads.
                throw new WTWrongArgumentsException("WTVersion retrieval is valid for 'LanriNor.mde' only");
            }
        }

        /// <summary>
        /// Asks WTGenericQueryProvider for a query builder bound to this provider on every access;
        /// GetMaxRecordDataLength uses it to build size queries.
        /// </summary>
        public WTGenericQueryProvider GetQuery { get { return WTGenericQueryProvider.GetInstance(this); } }

        /// <summary>
        /// Returns the application-wide provider held by WTApplication.WTDP; the static WTDP
        /// property below is a shorthand for this.
        /// </summary>
        public static WTDataProvider GetDefaultInstance()
        {
            return WTApplication.WTDP;
        }
        public static WTDataProvider WTDP { get { return GetDefaultInstance(); } }
        #endregion

        #region Factory methods
        /// <summary>
        /// A main interface method, gets a linked database provider of a connection currently opened
        /// </summary>
        /// <returns></returns>
        public WTDataProvider GetInstanceForLink(string linkTableName = "WTData", bool? openConnectionImmediately = null)
        {
            WTDataProvider retVal = null;
            // The link path comes from the per-instance cache in getLinkSource, so repeated calls
            // for the same table do not query the link again.
            string srcDBPath = getLinkSource(linkTableName);
            var gds = new GenericDataSource(srcDBPath);
            // GenericDataSource classifies the path. Access sources open at once unless the caller
            // says otherwise, SQL Server sources stay closed unless asked, and an Oracle link
            // gives null.
            if (gds.IsAccess)
                retVal = WTOleDbDataProvider.GetInstanceFromLink(srcDBPath, openConnectionImmediately ?? true);
            else if (gds.IsSQL)
                retVal = WTMSSQLDataProvider.GetInstanceFromLink(srcDBPath, openConnectionImmediately ?? false);
            else if (gds.IsOracle)
                retVal = null;
            else
            {
                // An unrecognized source throws only when GenericDataSource reports it missing;
                // otherwise the method returns null, and callers have to handle that.
                if (gds.DataSourceNotFound)
                    throw new FileNotFoundException("Error! Database file not found", srcDBPath);
                retVal = null;
            }
            // Records which link path the new provider came from, for use through
            // ConnectionStringFromLinkSource.
            if (retVal != null)
                retVal.ConnectionStringFromLinkSource = srcDBPath;

            return retVal;
        }

        #endregion Factory methods
        #region Misc methods
        /// <summary>
        /// Cache of link source paths keyed by "Datasource:::table". It is guarded by locking on
        /// the dictionary itself and is never cleared during the life of the instance.
        /// </summary>
        readonly Dictionary<string, string> linkSources = new Dictionary<string, string>();

        /// <summary>
        /// Default factory; every call goes to the OLE DB provider whatever kind of path is given.
        /// </summary>
        public static WTDataProvider GetInstance(string serverPath, string sysDBPath = null, string wtUser = "", string password = "", bool openConnectionImmediately = false)
        {
            return WTOleDbDataProvider.GetInstance(serverPath, sysDBPath, wtUser, password, openConnectionImmediately);
        }

        /// <summary>
        /// Returns a pooled provider for the given type, location and user, creating it through
        /// getInstance only on the first request. The password is not part of the key, so a second
        /// call with the same user and another password gets the existing instance.
        /// </summary>
        protected static WTDataProvider GetInstance<T>(string targetLocation, string user, Func<T> getInstance, bool openConnectionImmediately = false)
            where T : WTDataProvider
        {
            string key;
            WTDataProvider retVal;
            lock (WTDataProviderPool)
            {
                // For example, type WTOleDbDataProvider, location "x.mdb" and user "admin" give
                // the key "WTOleDbDataProvider:::x.mdb:::admin".
                key = string.Join(":::", typeof(T).Name, targetLocation, user);
                // The factory runs inside the lock, so concurrent first requests for one key
                // create a single instance.
                if (!WTDataProviderPool.ContainsKey(key))
                    retVal = WTDataProviderPool[key] = getInstance();
                else
                    retVal = WTDataProviderPool[key];
            } // lock
            // Opens only on request and only when not already open. LanriNor databases go through
            // TestConnection, which restores the saved string and handles login retries. Other
            // providers open directly.
            if (openConnectionImmediately && !retVal.IsConnectionActive)
            {
                // TestConnection receives true here, so a connection it manages to open stays
                // open. If it throws, the provider stays in the pool.
                if (retVal.IsLanriNor)
                    retVal.TestConnection(user, openConnectionImmediately);
                else
                    try
                    {
                        // For other providers only a direct open is tried, with no registry
                        // restore and no login dialog.
                        retVal.OpenConnection();
                    }
                    catch (Exception)
                    {
                        // A provider that failed to open is dropped from the pool, so the next
                        // request for this key builds a new one through getInstance.
                        lock (WTDataProviderPool)
                            WTDataProviderPool.Remove(key);
                        throw;
                    }
            }
            // WTVersion is static and is filled once, by the first LanriNor provider that gets
            // here. Later calls skip the query.
            if (retVal.IsLanriNor && WTVersion == null)
                retVal.SetWTVersion();
            // The same pooled instance is returned to every caller with this key; callers share
            // its WTConnection and its caches.
            return retVal;
        }

        /// <summary>
        /// Construction is left to inheritors, which set up WTConnection and the ConnectionData
        /// fields.
        /// </summary>
        protected WTDataProvider()
        {   }

        public override string ToString()
        {
            // Used in ExecuteNonQuery error messages; it reads WTConnection.State, so WTConnection
            // must be assigned.
            return $"{GetType().Name}: '{ServerPath}', User='{WTUser}', ConnectionState={WTConnection.State}";
        }

        /// <summary>
        /// Per-instance cache of full column lists, filled by GetColumns when no filter is given.
        /// Entries are never removed.
        /// </summary>
        Dictionary<string, List<string>> ColumnsOfTables = new Dictionary<string, List<string>>();

        /// <summary>
        /// Returns a lock object.
        /// Since the lock object uses <see cref="IDisposable"/> for auto unlocking when out of scope,
        /// the function uses virtual <see cref="GetLockObject"/> to obtain the inner <see cref="object"/> (can be null) of the returned <see cref="Lock"/> instance.
        /// </summary>
        /// <remarks>
        /// The code: 
        /// <code>
        /// using (GetLock())
        /// {
        ///     //statements executed after Lock value is received
        ///     //...
        /// }
        /// </code>
        /// </remarks>
        /// <seealso cref="GetLockObject"/>
        public Lock GetLock()
        {
            // When GetLockObject returns null, the Lock takes no monitor and the block runs
            // unsynchronized. Monitor is reentrant, so a thread that already holds the object can
            // enter another locked method without blocking itself.
            return new Lock(GetLockObject());
        }

        /// <summary>
        /// Returns a synchronization object to set a lock, override to implement proper synchronization.
        /// </summary>
        protected virtual object GetLockObject()
        {
            // The base provider does no locking; an override returning one shared object makes
            // ExecuteNonQuery, ExecuteScalar and FillDataTable run one at a time for all threads
            // using this instance.
            return null;
        }

        /// <summary>
        /// Returns the saved connection string from the registry only when its data source path
        /// equals that of defaultConnString; otherwise it returns defaultConnString. A saved string
        /// containing the password keyword gets its password deciphered. Any failure, such as a
        /// missing key or a value that is not a string, ends in defaultConnString.
        /// </summary>
        string GetRegistryConnectionString(string defaultConnString)
        {
            string retVal = defaultConnString;
            try
            {
                // Registry.GetValue returns null when the key does not exist, and the default when
                // only the value is missing, so both cases fall through to defaultConnString.
                string RestoredConnection = (string)Registry.GetValue(ConnRegistryPath, CONN_STRING_REGISTRY_KEYNAME, defaultConnString);
                // The Contains test below is a case-sensitive search for the text "Password"; a
                // saved string using PWD takes the plain branch.
                if (!string.IsNullOrEmpty(RestoredConnection)
                    && (getDataSourcePath(defaultConnString) == getDataSourcePath(RestoredConnection)))
                {
                    // verify that the restored connection has identical DB path, otherwise it will be discarded
                    if (RestoredConnection.Contains(CONN_PASSWORD_TOKEN))
                    {
                        try
                        {
                            // If deciphering throws, retVal still holds defaultConnString, so the
                            // warning below masks and logs that string rather than the saved one.
                            retVal = GetConnectionStringWithDecryptedPassword(RestoredConnection);
                        }
                        catch(Exception e)
                        {
                            var maskedConnString = retVal == null ? null : Regex.Replace(retVal, ";(PWD|Password)=[^;]*", ";Password=*****");
                            log.Warn($"An error is occured while decrypting the stored password in '{maskedConnString}' taken from '{ConnRegistryPath}\\{CONN_STRING_REGISTRY_KEYNAME}'", e);
                        }
                    } else
                        retVal = RestoredConnection; // no DB user password encryption is needed
                }
            }
            catch (Exception) { };
            return retVal;
        }
        /// <summary>
        /// Saves the provider's current connection string under ConnRegistryPath, with the password
        /// enciphered when one is set; exceptions go to the caller, and TestConnection logs them as
        /// warnings.
        /// </summary>
        void SetRegistryConnectionString()
        {
            var connStr = GetConnectionString();
            if (!string.IsNullOrEmpty(Password))
                connStr = GetConnectionStringWithEncryptedPassword(connStr);
            // Registry.SetValue creates the key if it does not exist yet.
            Registry.SetValue(ConnRegistryPath, CONN_STRING_REGISTRY_KEYNAME, connStr);
        }
        /// <summary>
        /// Extracts the data source part of a connection string through GenericDataSource;
        /// GetRegistryConnectionString compares saved and current strings with it.
        /// </summary>
        public static string getDataSourcePath(string dbConnString)
        {
            var gds = new GenericDataSource(dbConnString);
            return gds.Datasource; 
        }
        /// <summary>
        /// Does nothing when IsConnectionActive already reports Open, which in turn depends on the
        /// StateChange handler being attached.
        /// </summary>
        public void OpenConnection()
        {
            if (!IsConnectionActive)
            {
                WTConnection.Open();
                // IsOracle is refreshed after every real open, because DBMetaCfg can only read the
                // database once the connection is open.
                IsOracle = DBMetaCfg.IsOracle; // foundation for overriding mechanics provided by the inheritors

            }
        }
        /// <summary>
        /// Opens WTConnection for the given user, retrying up to MaxLogonAttempts times. The first
        /// attempt uses the string restored from the registry; later attempts use
        /// GetConnectionString after the password is cleared or new credentials come from the login
        /// dialog. It returns once the connection is open and throws on a user cancel, an unknown
        /// error code or exhausted attempts.
        /// </summary>
        void TestConnection(string username, bool leaveConnectionOpened = false)
        {
            WTLogin loginForm = null;
            // Set after any failed attempt. A first-try success with the restored string is
            // therefore not written back, while a success after a failure is saved.
            var connectionStringChanged = false; // well be true if something is changed in the connection, then it will be flushed to regristy
            WTUser = username;
            // The saved string replaces the current one only when both point at the same data
            // source path.
            WTConnection.ConnectionString = GetRegistryConnectionString(WTConnection.ConnectionString);

            // A byte counter is enough because MaxLogonAttempts is 4.
            for (byte attempts = 0; attempts < MaxLogonAttempts; attempts++)
            {
                try
                {
                    OpenConnection();
                }
                catch (DbException e)
                {
                    // Any database error marks the string as changed, so the next successful open
                    // saves whatever string worked.
                    connectionStringChanged = true;

                    // Only a connection that reports Open is closed, and only when the caller did
                    // not ask to keep it open.
                    if (IsConnectionActive && !leaveConnectionOpened)
                        CloseConnection();

                    // Exceptions thrown inside these branches leave the try statement; the general
                    // catch below does not wrap them.
                    if (e.ErrorCode == LogonFailedErrorCode)
                    {
                        // When IsPasswordless is true, HandleConnectionError is called; the base
                        // version throws, and an override that returns lets the loop go on to
                        // Clear and the next attempt.
                        if (IsPasswordless)
                        {
                            HandleConnectionError();
                        }
                        // For example, when the first attempt fails with the logon error, the
                        // password is cleared, the string is rebuilt from GetConnectionString at
                        // the end of this pass, and the second attempt opens without a password.
                        Clear(); // try again with the same connection string but without a password
                    }
                    else if (e.ErrorCode == EncryptedErrorCode)
                    {
                        // On the last allowed attempt the dialog is not shown; the loop ends and
                        // the "maximum number of logon attempts" exception follows.
                        if (attempts + 1 == MaxLogonAttempts)
                            break;
                        // One dialog is created and reused across attempts. Its DataCommitted
                        // handler copies the entered credentials into UserId and Password before
                        // the string is rebuilt.
                        if (loginForm == null)
                        {
                            loginForm = new WTLogin(username);
                            loginForm.DataCommitted += LoginForm_DataCommitted;
                        }
                        loginForm.StartPosition = FormStartPosition.CenterParent;
                        loginForm.ShowDialog();
                        // Any result other than OK stops the logon with WTUserAbortException
                        // instead of using another attempt.
                        if (loginForm.DialogResult != DialogResult.OK)
                            throw new WTUserAbortException("User cancelled DB logon procedure");
                    }
                    else
                        throw new WTDataProviderException("Opening database connection failed.");
                }
                catch (Exception e)
                {
                    // Errors that are not DbException, such as a missing provider or a null
                    // connection, are wrapped at once and end the loop without retries.
                    throw new WTDataProviderException("Error while opening connection has occured:" + e.ToString(), e);
                }

                // On success, a changed string is saved, with registry failures only logged, and
                // the method returns; otherwise the connection string is rebuilt from
                // GetConnectionString with the current UserId and Password before the next pass.
                if (IsConnectionActive)
                {
                    if(connectionStringChanged) // l.e.set or re-set the connection string - more optimal string format that have worked at least once
                        try
                        {
                            SetRegistryConnectionString();
                        }
                        catch(Exception e)
                        {
                            log.Warn("An error while writing to registry is occured.", e);
                        }
                    // The same IsOracle refresh that OpenConnection does; it runs again here while
                    // the connection is still open.
                    IsOracle = DBMetaCfg.IsOracle; // foundation for overriding mechanics provided by the inheritors
                    if (!leaveConnectionOpened)
                        CloseConnection();
                    return;
                }
                else
                   WTConnection.ConnectionString = GetConnectionString();
            }
            // Reached only after MaxLogonAttempts failed passes or the break on the last
            // encrypted-logon failure.
            throw new WTDataProviderException("User exceeded the maximum number of logon attempts"); 
        }

        /// <summary>
        /// Called by TestConnection when a logon fails on a passwordless setup. The base throws and
        /// ends the logon; an override may recover and return so the next attempt goes ahead.
        /// </summary>
        protected virtual void HandleConnectionError()
        {
            throw new WTDataProviderException("Opening database connection failed.");
        }

        /// <summary>
        /// Stores the credentials from the login dialog; the next pass of the TestConnection loop
        /// builds its connection string with them.
        /// </summary>
        void LoginForm_DataCommitted(object sender, ValueEventArgs<UserLoginData> e)
        {
            UserId = e.Value.UserId;
            Password = e.Value.Password;
        }
        #region Connection encryption in registry
        /// <summary>
        /// Parses the saved string with the provider's builder and replaces only the Password value
        /// with its deciphered form.
        /// </summary>
        string GetConnectionStringWithDecryptedPassword(string connStringWithEncryptedPassword)
        {
            return ReplaceConnectionStringToken(connStringWithEncryptedPassword, CONN_PASSWORD_TOKEN, SymmetricCipher.Decipher);
        }
        /// <summary>
        /// Same as above in the other direction: the Password value is enciphered before the string
        /// is saved to the registry.
        /// </summary>
        string GetConnectionStringWithEncryptedPassword(string connStringWithDecryptedPassword)
        {
            return ReplaceConnectionStringToken(connStringWithDecryptedPassword, CONN_PASSWORD_TOKEN, SymmetricCipher.Cipher);
        }
        /// <summary>
        /// The string comes back from the builder, so key order and quoting may differ from the
        /// input even when the value is unchanged.
        /// </summary>
        string ReplaceConnectionStringToken(string connectionString, string tokenName, Func<string, string> replaceFunc)
        {
            var csb = GetDbConnectionStringBuilder(connectionString);
            csb[tokenName] = replaceFunc((string)csb[tokenName]);
            return csb.ConnectionString;
        }
        #endregion Connection encryption in registry

        /// <summary>
        /// Simple close that should be inherited and extended in the inheriting classes.
        /// according to the OoD basic speciofication. Close is simple in this case because of the 
        /// possibility to open several connections. This function is only to release any connection to the 
        /// data source.
        /// </summary>
        public void CloseConnection()
        {
            // DbConnection.Close may be called on a connection that is already closed without
            // throwing.
            WTConnection.Close();
        }
        /// <summary>
        /// Inheritors attach this to WTConnection.StateChange; IsConnectionActive is only accurate
        /// once it is attached.
        /// </summary>
        protected void WTConnection_StateChange(object sender, StateChangeEventArgs e)
        {
            NotifyThatConnectionStateChanged(sender as DbConnection, e.OriginalState, e.CurrentState);
        }
        /// <summary>
        /// Only the new state is stored; OpenConnection, TestConnection, CreateView and Dispose all
        /// read it through IsConnectionActive.
        /// </summary>
        protected void NotifyThatConnectionStateChanged(DbConnection conn, ConnectionState fromState, ConnectionState toState)
        {
            ConnectionState = toState;
        }

        /// <summary>
        /// Returns the state of the database connection, uses value provided by <see cref="WTConnection_StateChange"/>
        /// </summary>
        /// <seealso cref="WTConnection_StateChange"/>
        /// <returns></returns>
        public bool IsConnectionActive { get { return ConnectionState == ConnectionState.Open; } }
        #endregion Misc methods
        #region Main members & methods

        /// <summary>
        /// Finds table/view (source) linked to the default connection (indicated by <see cref="Datasource"/>)
        /// <para>analyses the connection code for links and returns a link containing a requested table link</para>
        /// </summary>
        /// <param name="tableName">The name of the view to be found. Default value is "WTData".</param>
        /// <returns>Pathname part of 'Data Source' OLEDB connection attribute of the returned link.</returns>
        public string getLinkSource(string tableName = "WTData")
        {
            string linkHash;
            lock (linkSources)
            {
                // The key includes Datasource, so the same table name on another data source gets
                // its own entry, and a cached path is reused for the life of the instance.
                linkHash = string.Join(":::", Datasource, tableName);
                if (!linkSources.ContainsKey(linkHash))
                    linkSources[linkHash] = WTADOExtensions.GetTableLink(Datasource, tableName);
            }
            return linkSources[linkHash];
        }
        /// <summary>
        /// A public interface method the whole class has been met for!
        /// Executes a command without returning any data
        /// </summary>
        /// <param name="query"></param>
        /// <exception cref="WTDataProviderException">in cese of any problems while executing the query</exception>
        /// <returns>Number of rows affected (inserted deleted or updated)</returns>
        public int ExecuteNonQuery(string query, DbConnection conn = null, DbTransaction transaction = null, bool commitTransaction = false)
        {
            // Empty field and value arrays give a command with no parameters.
            return ExecuteNonQuery(query, new string[] { }, new object[] { }, conn, transaction, commitTransaction);
        }

        public int ExecuteNonQuery(string query, string[] fields, object[] values, DbConnection conn = null, DbTransaction transaction = null, bool commitTransaction = false)
        {
            // Parameters are built by GetCommand from the parallel fields and values arrays, so
            // both must be in the same order.
            return ExecuteNonQuery(GetCommand(query, fields, values), conn, transaction, commitTransaction);
        }
        /// <summary>
        /// The base runs the delete as one statement and does not use deleteChunkSize; providers
        /// that need batched deletes override it.
        /// </summary>
        public virtual int ExecuteDeleteQuery(string query, string[] fields, object[] values, int deleteChunkSize = 0)
        {
            return ExecuteNonQuery(query, fields, values);
        }
        /// <summary>
        /// Hook for providers that must rewrite INSERT text, for example around identity columns;
        /// the base returns the text unchanged.
        /// </summary>
        public virtual string WrapInsertCommandText(string insertCommandText, bool skipIdentityColumnCheck = false)
        {
            return insertCommandText;
        }
        /// <summary>
        /// Changes the given command in place and returns the same instance.
        /// </summary>
        public DbCommand WrapInsertCommand(DbCommand insertCommand)
        {
            insertCommand.CommandText = WrapInsertCommandText(insertCommand.CommandText);
            return insertCommand;
        }

        /// <summary>
        /// Runs the command and returns the affected row count. Without a connection it borrows one
        /// and releases it in a finally block. With a connection or transaction it uses that
        /// connection and commits only when commitTransaction is set. Every failure is wrapped in
        /// WTDataProviderException.
        /// </summary>
        public int ExecuteNonQuery(DbCommand cmd, DbConnection conn = null, DbTransaction transaction = null, bool commitTransaction = false)
        {
            using (GetLock())
            {
                int retVal = 0;
                // A commit is only possible when a transaction was passed; commitTransaction true
                // with a null transaction is treated as false.
                commitTransaction = commitTransaction && transaction != null;
                // A transaction brings its own connection, so callers may pass only the
                // transaction.
                if (transaction != null && conn == null)
                    conn = transaction.Connection;
                try
                {
                    if (conn == null)
                    {
                        // A borrowed connection is used without a transaction, even if cmd carries
                        // one from an earlier use.
                        conn = GetConnection();
                        cmd.Connection = conn;
                        try
                        {
                            retVal = cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            ReleaseConnection(conn);
                        }
                    }
                    else
                    {
                        cmd.Connection = conn;
                        // A null transaction is set here too, which clears any transaction left on
                        // a reused command.
                        cmd.Transaction = transaction;
                        retVal = cmd.ExecuteNonQuery();

                        if (commitTransaction)
                            transaction.Commit(); // no problem when committing prior to disposing
                    }
                }
                catch (Exception e)
                {
                    // Only a transaction this call was asked to commit is rolled back. A
                    // caller-owned transaction without commitTransaction stays open, and the
                    // caller decides what to do with it.
                    if (commitTransaction)
                        try
                        {
                            transaction.Rollback();
                        }catch(InvalidOperationException)
                        {
                            // intercept the error happened because the transaction could be already rolled back before
                        }
                    // The message carries ToString of this provider and the command text with its
                    // parameters, for example "ExecuteNonQuery failed (transaction rolled back)
                    // for WTOleDbDataProvider: 'x.mdb', ...".
                    var msg = $"ExecuteNonQuery failed{(transaction != null && commitTransaction ? " (transaction rolled back)" : "")} for {this},\n\t{cmd.HumanReadableToString(false)}";
                    throw new WTDataProviderException(msg, e);
                }
                return retVal;
            }
        }
        /// <summary>
        /// Parameterized form; the parallel fields and values arrays become command parameters
        /// through GetCommand.
        /// </summary>
        public object ExecuteScalar(string query,
            string[] fields, object[] values,
            DbConnection conn = null, DbTransaction transaction = null, bool commitTransaction = false)
        {
            return ExecuteScalar(GetCommand(query, fields, values), conn, transaction, commitTransaction);
        }
        /// <summary>
        /// This overload never commits: commitTransaction keeps its default false.
        /// </summary>
        public object ExecuteScalar(string query, DbConnection conn = null, DbTransaction transaction = null)
        {
            return ExecuteScalar(GetCommand(query), conn, transaction);
        }
        /// <summary>
        /// Returns the first column of the first row as ADO.NET gives it: null when there are no
        /// rows, and DBNull.Value when that value is NULL. The connection and transaction rules are
        /// the same as in ExecuteNonQuery, but failures are wrapped in WTDataBoundException.
        /// </summary>
        public object ExecuteScalar(DbCommand cmd, DbConnection conn = null, DbTransaction transaction = null, bool commitTransaction = false)
        {
            using (GetLock())
            {
                commitTransaction = commitTransaction && transaction != null;
                if (transaction != null && conn == null)
                    conn = transaction.Connection;

                // The boxed 0 is only an initial value; every path that reaches the return has
                // replaced it with the command's result.
                object res = 0;
                try
                {
                    if (conn == null)
                    {
                        conn = GetConnection();
                        cmd.Connection = conn;
                        try
                        {
                            res = cmd.ExecuteScalar();
                        }
                        finally
                        {
                            ReleaseConnection(conn);
                        }
                    }
                    else
                    {
                        cmd.Connection = conn;
                        cmd.Transaction = transaction;
                        res = cmd.ExecuteScalar();
                        if (commitTransaction)
                            transaction.Commit(); // no problem when committing prior to disposing
                    }
                }
                catch (Exception e)
                {
                    // Only a transaction this call was asked to commit is rolled back; an
                    // InvalidOperationException from an already finished transaction is ignored.
                    if (commitTransaction)
                        try
                        {
                            transaction.Rollback();
                        }
                        catch (InvalidOperationException)
                        {
                            // the transaction could be already rolled back before
                        }
                    throw new WTDataBoundException("ExecuteScalar: error happened when executing query: '" + cmd.HumanReadableToString(false) + (commitTransaction ? "', transaction is rolled back" : "'"), e);
                }
                return res;
            }
        }
        /// <summary>
        /// Executes a query expecting a scalar return and converts a non-NULL result to <typeparamref name="T"/>
        /// </summary>
        /// <param name="query">Not parametrized SQL statement</param>
        /// <param name="scalarValue">The converted value, or the default of <typeparamref name="T"/> if the result is NULL</param>
        /// <returns>True if the query returned a non-NULL value</returns>
        public bool TryGetScalar<T>(string query, out T scalarValue)
        {
            var val = ExecuteScalar(query);
            var ret_val = val != null && val != DBNull.Value;
            // For example, "SELECT COUNT(*) FROM t" returning 5 sets scalarValue to 5 and returns
            // true; no row or a NULL value returns false with the default of T.
            scalarValue = (T)(ret_val ? Cvt.ConvertValue<T>(val) : default);
            return ret_val;
        }
        
        /// <summary>
        /// The <see cref="GetScalar{T}"/> function executes an SQL statement that returns a scalar value
        /// </summary>
        /// <param name="scalarQuery">The parametrized SQL query to get the scalar value</param>
        /// <param name="fields">The parameter fields to substitute a parametrized <paramref name="scalarQuery"/></param>
        /// <param name="values">The values assigned to the parameters specified in <paramref name="fields"/></param>
        /// <returns>A scalar value obtained by the SQL statement specified via <paramref name="scalarQuery"/></returns>
        public T GetScalar<T>(string scalarQuery, string[] fields, object[] values, T defaultValue = default)
        {
            // A null or DBNull result returns defaultValue; any other value goes through
            // Cvt.ConvertValue<T>.
            return GetFValue(ExecuteScalar(scalarQuery, fields, values), defaultValue);
        }
        /// <summary>
        /// Executes a query expecting a scalar return
        /// </summary>
        /// <typeparam name="T">The type of a return value</typeparam>
        /// <param name="query">Not parametrized SQL statement</param>
        /// <param name="defaultValue">Default return value in case of an empty query result or NULL in the first row / first field</param>
        /// <returns></returns>
        public T GetScalar<T>(string query, T defaultValue = default)
        {
            return GetFValue(ExecuteScalar(query), defaultValue);
        }
        /// <summary>
        /// Shared conversion rule: null and DBNull give the supplied default, and everything else
        /// is converted by Cvt.ConvertValue&lt;T&gt;.
        /// </summary>
        static T GetFValue<T>(object val, T defaultValue)
        {
            return ((val != null) && (val != DBNull.Value) ? Cvt.ConvertValue<T>(val) : defaultValue);
        }
        /// <summary>
        /// Only an empty result counts as missing. A row whose first column is NULL gives
        /// DBNull.Value, which is not null, so it counts as existing.
        /// </summary>
        public bool ScalarExists(string scalarQuery)
        {
            return ExecuteScalar(scalarQuery) != null;
        }

        public bool ScalarExists(string scalarQuery, string[] fields, object[] values)
        {
            return ExecuteScalar(scalarQuery, fields, values) != null;
        }
        /// <summary>
        /// Reads the first two columns of the first row; later rows and columns are ignored, and a
        /// NULL value takes the matching default. The query must return at least two columns, or
        /// the DataRow indexer throws IndexOutOfRangeException.
        /// </summary>
        public Tuple<T1, T2> GetValues<T1, T2>(string query, Tuple<T1, T2> defaultValues = null)
        {
            var dt = FillDataTable(query);
            defaultValues = defaultValues ?? new Tuple<T1, T2>(default, default);
            if (dt.Rows.Count == 0)
                return defaultValues;
            var row = dt.Rows[0];
            return new Tuple<T1, T2>(
                GetFValue(row[0], defaultValues.Item1),
                GetFValue(row[1], defaultValues.Item2)
                );
        }
        /// <summary>
        /// Same as the two-value version with three columns, but the result is a ValueTuple while
        /// the defaults are still passed as a Tuple.
        /// </summary>
        public (T1, T2, T3) GetValues<T1, T2, T3>(string query, Tuple<T1, T2, T3> defaultValues = null)
        {
            var dt = FillDataTable(query);
            defaultValues = defaultValues ?? new Tuple<T1, T2, T3>(default, default, default);
            if (dt.Rows.Count == 0)
                return new ValueTuple<T1, T2, T3>(defaultValues.Item1, defaultValues.Item2, defaultValues.Item3);
            var row = dt.Rows[0];
            return new ValueTuple<T1, T2, T3>(
                GetFValue(row[0], defaultValues.Item1),
                GetFValue(row[1], defaultValues.Item2),
                GetFValue(row[2], defaultValues.Item3)
                );
        }
        /// <summary>
        /// Parameterized form; builds the command with GetCommand and fills a WTDataSet through
        /// OpenDataset.
        /// </summary>
        public WTDataSet OpenDataset(string query, string[] fields, object[] values, DbConnection conn = null, DbTransaction transaction = null)
        {
            return OpenDataset(GetCommand(query, fields, values), conn, transaction);
        }
        [Obsolete("Use WTDataProvider.FillDataTable, instead")]
        internal WTDataSet OpenDataset(string queryString, DbConnection conn = null, DbTransaction transaction = null)
        {
            return OpenDataset(GetCommand(queryString), conn, transaction);
        }
        [Obsolete("Use WTDataProvider.FillDataTable, instead")]
        public DataTable OpenDataTable(string query, params object[] args)
        {
            // The query goes through string.Format, so literal braces in the SQL must be doubled
            // and the args are inserted as plain text, not as parameters.
            log.Trace("Loading query {0}", string.Format(query, args));
            using (var wds = OpenDataset(string.Format(query, args)))
                return wds.DefaultTable;
        }
        [Obsolete("Use WTDataProvider.FillDataTable, instead")]
        public DataTable OpenDataTable(string query, string[] fields, object[] values)
        {
            // Null values are logged as 'null' so the trace shows every position of the values
            // array.
            log.Trace($"Loading query '{query}' parametrized with <{string.Join(", ", values.Select(v => $"'{v ?? "null"}'").ToArray())}>");
            using (var wds = OpenDataset(query, fields, values))
                return wds.DefaultTable;
        }
        /// <summary>
        /// The table name is inserted into the SQL text as given, so names that need quoting must
        /// already be wrapped.
        /// </summary>
        public int GetAllRecordsCount(string tableName)
        {
            return GetScalar<int>("SELECT COUNT(*) AS records FROM " + tableName + ";");
        }
        [Obsolete("Use WTDataProvider.FillDataTable, instead")]
        public WTDataSet OpenDataset(string queryString, QueryParametersDefinition[] queryParameters, DbConnection conn = null, DbTransaction transaction = null)
        {
            // Each QueryParametersDefinition becomes a typed parameter in array order, with its
            // Value set after creation.
            DbCommand cmd = GetCommand(queryString);
            foreach (QueryParametersDefinition qp in queryParameters)
            {
                DbParameter p = GetDbParameter(qp.Name, qp.Type, qp.Length, qp.ColumnName);
                p.Value = qp.Value;
                cmd.Parameters.Add(p);
            }
            return OpenDataset(cmd, conn, transaction);
        }
        /// <summary>
        /// Fills a WTDataSet through the provider's adapter, borrowing and releasing a connection
        /// when none is given. Failures are wrapped twice: the outer exception has a general
        /// message and the inner one carries the query text.
        /// </summary>
        public WTDataSet OpenDataset(DbCommand selectCommand, DbConnection conn = null, DbTransaction transaction = null)
        {
            if (transaction != null && conn == null)
                conn = transaction.Connection;
            // A null transaction is also assigned, so a reused command does not keep an old
            // transaction.
            selectCommand.Transaction = transaction;
            WTDataSet retval = new WTDataSet(GetDbDataAdapter(selectCommand));
            // The column-type step runs only for Oracle and only without a transaction, because it
            // executes the query a second time on a connection of its own.
            if (IsOracle && selectCommand.Transaction == null)
            {   // our Oracle handles NUMBER(1,0) as NUMBER(1,0)
                oracleCustomTypeCast(retval, selectCommand);
            }
            try
            {
                if (conn == null)
                {
                    conn = GetConnection();
                    try
                    {
                        retval.FillDataset(conn);
                    }
                    finally
                    {
                        ReleaseConnection(conn);
                    }
                }
                else
                    retval.FillDataset(conn);
            }
            catch (Exception e) // NPE possibly from properties etc not initiated
            {
                throw new WTDataProviderException("An error has occured while filling DataSet", 
                    new WTDataProviderException($"An error has occured while filling DataSet, query used:\n{selectCommand.CommandText}", e));
            }
            return retval;
        }
        /// <summary>
        /// Runs a copy of the select with KeyInfo to read its schema and records each decimal
        /// column with scale 0. Columns with precision 1 are recorded as Boolean and all others as
        /// int, in an extra table named TABLE_NAME that is added to the data set only when at least
        /// one such column exists.
        /// </summary>
        void oracleCustomTypeCast(WTDataSet wtDataSet, DbCommand selectCommand)
        {
            // Provide a way to handle DB values that would otherwise result in cross-db implementation automatic type casts
            // causing exceptions like InvalidCast... in both C# and CLR environment
            DbCommand cmdMetadataTester = GetCommand(selectCommand.CommandText);
            // Parameters are cloned because a DbParameter can belong to only one command's
            // collection at a time.
            foreach (DbParameter p in selectCommand.Parameters)
                cmdMetadataTester.Parameters.Add((DbParameter)((ICloneable)p).Clone());

            // extract fields of selectCommand that should not be cast to native data types but preserved as is
            DataTable customTable = new DataTable(TABLE_NAME);
            bool caseFound = false;
            DataTable metaTbl =  cmdMetadataTester.ExecuteReader(CommandBehavior.KeyInfo).GetSchemaTable();
            if (metaTbl != null)
                foreach(DataRow row in metaTbl.Rows)
                    if (row["NumericScale"].ToString().Equals("0") && row["DataType"].ToString().Equals("System.Decimal"))
                    {
                        caseFound = true;
                        DataColumn col = new DataColumn(row["ColumnName"].ToString());
                        // For example, NUMBER(1,0) gives a Boolean column and NUMBER(10,0) an int
                        // column.
                        col.DataType = row["NumericPrecision"].ToString().Equals("1") ? typeof(Boolean) : typeof(int); // heuristics: NUMBER(1) means Boolean for our Oracle
                        customTable.Columns.Add(col);
                    }
            if (caseFound)
                wtDataSet.DataSet.Tables.Add(customTable);
            // Closes the connection that GetCommand assigned to the copied command.
            cmdMetadataTester.Connection.Close();
        }
        /// <summary>
        /// Executes an SQL query an returns the results in a .Net Framework DataTable object
        /// </summary>
        /// <param name="selectCmd"><see cref="DbCommand"/> to execute to get the desired data</param>
        /// <param name="conn"><see cref="DbConnection"/> to use for the execution, if the value is NULL then any pooled connection (see <see cref="GetConnection"/> and <see cref="ReleaseConnection"/>) will be used</param>
        /// <param name="transaction"><see cref="DbTransaction"/>to use for execution</param>
        /// <param name="reusedDataTable">AN instance of <see cref="DataTable"/> to be filled with data</param>
        /// <returns>Filled <see cref="DataTable"/> instance</returns>
        public DataTable FillDataTable(DbCommand selectCmd, 
            DbConnection conn = null, DbTransaction transaction = null
            , DataTable reusedDataTable = null)
        {
            // Runs under GetLock; the borrowed connection is released in finally, so it is also
            // released when Fill throws.
            using (GetLock())
            {
                if (transaction != null && conn == null)
                    conn = transaction.Connection;
                // Recorded before conn is replaced, so only a connection obtained here is
                // released; connections from callers or transactions stay open.
                bool noConnGiven = conn == null;
                selectCmd.Transaction = transaction;
                conn = conn ?? GetConnection();
                // A reused table keeps its schema and rows; Fill adds the new rows to it, and with
                // a primary key it updates rows whose keys match.
                DataTable retval = reusedDataTable == null ? new DataTable() : reusedDataTable;
                try
                {
                    // Only the adapter is disposed here; the command stays usable by the caller.
                    using (DbDataAdapter da = GetDbDataAdapter(selectCmd))
                    {
                       selectCmd.Connection = conn;
                       da.SelectCommand = selectCmd;
                       // The trace shows up to ten callers and the command text, so slow or
                       // repeated loads can be traced to their origin.
                       log.Trace("Filling data from\n        "+ WTDebug.CallChainToString(10) + " \n    using command:\n        " + da.SelectCommand.AsString());
                       da.Fill(retval);
                    }
                }
                catch (SystemException e)
                {
                    // Only SystemException and its subclasses, which include DbException, are
                    // wrapped in WTDataBoundException with the query text; other exceptions pass
                    // through unchanged.
                    throw new WTDataBoundException("Filling DataTable: an error has occured, root cause:\n\t" + e.Message + "\nQuery used:\n\n" + selectCmd.CommandText, e);
                }
                finally
                {
                    if (noConnGiven)
                        ReleaseConnection(conn);
                }
                return retval;
            }
        }
        /// <summary>
        /// Returns a filled <see cref="DataTable"/> instance with data obtained by the SQL query
        /// ommiting the details.
        /// </summary>
        /// <param name="queryString">SQL query to be executed to fill a resulting <see cref="DataTable"/></param>
        /// <param name="conn"><see cref="DbConnection"/> to use for the execution, if the value is NULL then any pooled connection (see <see cref="GetConnection"/> and <see cref="ReleaseConnection"/>) will be used</param>
        /// <param name="transaction"><see cref="DbTransaction"/>to use for the execution</param>
        /// <param name="reusedDataTable">AN instance of <see cref="DataTable"/> to be filled with data</param>
        /// <returns></returns>
        public DataTable FillDataTable(string queryString,
            DbConnection conn = null, DbTransaction transaction = null
            , DataTable reusedDataTable = null)
        {
            // The command is built by the inheritor's GetCommand and filled with the same
            // connection and transaction rules as the DbCommand overload.
            DbCommand cmd = GetCommand(queryString);
            return FillDataTable(cmd, conn, transaction, reusedDataTable);
        }
        public DataTable FillDataTable(string query, string[] fields, object[] values, DbConnection conn = null, DbTransaction transaction = null)
        {
            // Logs each value quoted, with null shown as 'null'; this overload takes no reusable
            // table.
            log.Trace($"Loading query '{query}' parametrized with <{string.Join(", ", values.Select(v => "'" + (v ?? "null") + "'"))}>");
            return FillDataTable(GetCommand(query, fields, values), conn, transaction);
        }
        /// <summary>
        /// Copies rows from tableFrom into tableTo with one INSERT ... SELECT. The templates use
        /// {0} for the source, {1} for the target and {2} for the field list, a custom SQL may use
        /// the same placeholders, and primaryField adds a filter that skips rows whose key already
        /// exists in the target.
        /// </summary>
        public void TransferTableData(string tableFrom, string tableTo, string customSQL = "", string fields = "", string primaryField = "", bool calcFieldsIfMissing = true)
        {
            string str;
            if (fields.Length == 0)
                if (calcFieldsIfMissing)
                {
                    // WT_DB_Version may be still absent in some existing installations (LanriNor.mde), so use fields available in both source and target tables
                    var commonTableCols = GetSameColumns(GetColumns(tableFrom), GetColumns(tableTo));
                    // Each common column name is passed to DBMetaConfigReader.WrapFName before the
                    // names are joined with commas.
                    commonTableCols.ForEachAsFor(token => DBMetaConfigReader.WrapFName(token));
                    // For example, source columns id, name, extra and target columns id, name give
                    // "id,name" (before wrapping), and the statement becomes "INSERT INTO B
                    // (id,name) SELECT id,name FROM A;".
                    fields = string.Join(",", commonTableCols.ToArray());
                }
                else
                    fields = "*";

            if (customSQL.Length == 0)
            {
                if (fields.Length == 0)
                    str = "INSERT INTO {1} SELECT {2} FROM {0}";
                else
                    str = "INSERT INTO {1} ({2}) SELECT {2} FROM {0}";
            }
            else
                str = customSQL;
            if (primaryField.Length > 0)
            {
                // With primaryField "id", the statement ends in " WHERE id NOT IN (SELECT id FROM
                // B)", which is also appended to a custom SQL as is.
                str += string.Format(" WHERE {0} NOT IN (SELECT {0} FROM {1})", primaryField, tableTo);
            }
            ExecuteNonQuery(string.Format(str + ";", tableFrom, tableTo, fields));
        }
        /// <summary>
        /// General tool for preparing values transferred as the parameters of a sql statement
        /// </summary>
        /// <param name="query"></param>
        /// <param name="fields"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public DbCommand GetCommand(string query, string[] fields, object[] values, bool checkIfConnectionActive = false)
        {
            DbCommand cmd = GetCommand(query);
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                // DateTime values get a parameter created with DbType.DateTime through
                // GetDbParameterOfDateTime; every other value goes through the provider's
                // GetDbParameter(name, value).
                if (values[i] is DateTime)
                    cmd.Parameters.Add(GetDbParameterOfDateTime(fields[i], (DateTime)values[i]));
                else
                    cmd.Parameters.Add(GetDbParameter(fields[i], values[i]));
            }

            return cmd;
        }

        public ulong GetMaxSumBLOBSizePerRecord(string tableName)
        {
            // The SQL comes from the query builder for all byte[] columns of the table; a NULL
            // result gives 0.
            return GetScalar<ulong>(GetQuery.S_BuildMaxSizeByTypeSQLString(tableName, dc => dc.DataType == typeof(byte[])));
        }
        public ulong GetMaxRecordDataLength(string tableName, DbConnection conn = null)
        {
            // Blob and string sizes are taken from the data by the built query; every other column
            // is counted as 8 bytes. For example, 3 such columns add 24 to the measured maximum.
            var blobSumMaxSize = GetScalar<ulong>(GetQuery.S_BuildMaxSizeByTypeSQLString(tableName, dc => dc.DataType == typeof(byte[]) || dc.DataType == typeof(string)));
            var dataAndFKeysSumSize = (ulong)GetColumnsByType(tableName, dc => dc.DataType != typeof(byte[]) && dc.DataType != typeof(string)).Count * sizeof(ulong);
            return blobSumMaxSize + dataAndFKeysSumSize;
        }
        [Obsolete]
        public static DataTable GetTable(WTDataSet wtds)
        {
            return wtds.DefaultTable;
        }
        #region Get static data
        /// <summary>
        /// Reads a field from the first row of the table named TABLE_NAME in the data set, or
        /// returns null when that table has no rows.
        /// </summary>
        public static object GetFieldValue(DataSet ds, string fieldName)
        {
            DataTable dt = ds.Tables[WTDataProvider.TABLE_NAME];

            if (dt.Rows.Count > 0)
            {
                return GetFieldValue(dt.Rows[0], fieldName);
            }
            else
            {
                return null;
            }
        }

        public static object GetFieldValue(DataRow dr, string fieldName)
        {
            return dr[fieldName];
        }

        public static object GetFieldValue(DataRow dr, int colNr)
        {
            return dr[colNr];
        }
        /// <summary>
        /// DBNull becomes the default of T, and any other value goes through
        /// Cvt.ConvertValue&lt;T&gt;.
        /// </summary>
        public static T GetFieldValue<T>(DataRow dr, string fieldName)
        {
            object val = GetFieldValue(dr, fieldName);
            return (val != null) && (!(val is DBNull)) ? Cvt.ConvertValue<T>(val) : default;
        }
        public static T GetFieldValue<T>(DataRow dr, int colNr)
        {
            object val = GetFieldValue(dr, colNr);
            return (val != null) && (!(val is DBNull)) ? Cvt.ConvertValue<T>(val) : default;
        }
        /// <summary>
        /// An empty TABLE_NAME table gives the default of T instead of null.
        /// </summary>
        public static T GetFieldValue<T>(DataSet ds, string fieldName)
        {
            DataTable dt = ds.Tables[WTDataProvider.TABLE_NAME];
            return (dt.Rows.Count > 0) ? GetFieldValue<T>(dt.Rows[0], fieldName) : default;
        }
        #endregion Get static data
        #region Special methods
        /// <summary>
        /// For example, ("Orders", "CustId", 7) runs "SELECT TOP 1 Orders.[CustId] FROM Orders
        /// WHERE CustId=7;". A matching row counts as a reference even when the returned value is
        /// NULL, because only an empty result is null.
        /// </summary>
        public bool HasReferences(string tableName, string fieldName, long fieldValue)
        {
            return ScalarExists(string.Format("SELECT TOP 1 {0}.[{1}] FROM {2} WHERE {3}={4};", tableName, fieldName, tableName, fieldName, fieldValue));
        }

        /// <summary>
        /// COUNT(field) counts only rows where the field is not NULL.
        /// </summary>
        public int NumberOfReferences(string tableName, string fieldName, long fieldValue)
        {
            return GetScalar<int>(string.Format("SELECT COUNT({0}) FROM {1} WHERE {2}={3};",
                fieldName, tableName, fieldName, fieldValue));
        }
        /// <summary>
        /// Returns the values of one column for all rows matching the lookup, as strings;
        /// Convert.ToString turns a NULL into an empty string.
        /// </summary>
        public List<string> ListOfReferences(string tableName, string lookupValueFieldName, long lookupValue, string returnedValueFieldName)
        {
            using (DataTable members = FillDataTable(string.Format("SELECT {0}.{1} FROM {2} WHERE {3}={4};",
                tableName, returnedValueFieldName, tableName, lookupValueFieldName, lookupValue)))
                return members.AsEnumerable().Select(dr => Convert.ToString(GetFieldValue(dr, returnedValueFieldName))).ToList();
        }
        #endregion Special methods
        #endregion Main members & methods
        #region Meta methods
        public List<string> GetColumns(string tableName, Func<DataColumn, bool> columnCriteria = null)
        {
            // A filtered list is read each time; the full list is cached per table name for the
            // life of this instance, so later schema changes to that table are not seen.
            if (columnCriteria != null)
                return GetColumnsByType(tableName, columnCriteria);
            if (!ColumnsOfTables.ContainsKey(tableName))
                ColumnsOfTables.Add(tableName, GetColumnsByType(tableName, columnCriteria));
            return ColumnsOfTables[tableName];
        }
        /// <summary>
        /// "WHERE 0=1" returns no rows, yet Fill still builds the columns, so the table's column
        /// names are read without loading data. A column named _dummy_ts is always left out, and
        /// columnCriteria filters the rest by their DataColumn properties.
        /// </summary>
        public List<string> GetColumnsByType(string tableName, Func<DataColumn, bool> columnCriteria = null)
        {
            using (DataTable dtAllCols = FillDataTable("SELECT TOP 1 * FROM " + tableName + " WHERE 0=1"))
            {
                var allCols = from DataColumn dc
                              in dtAllCols.Columns.Cast<DataColumn>()
                              where (dc.ColumnName != "_dummy_ts") && (columnCriteria == null || columnCriteria(dc))
                              select dc.ColumnName;
                return allCols.ToList();
            }
        }

        public IEnumerable<string> GetPrimaryKeys(string tableName, DbConnection conn = null)
        {
            var connGiven = conn != null;
            // The command gets the caller's connection or a borrowed one; only the borrowed one is
            // released in finally.
            var cmdGetSchema = GetCommand("SELECT * FROM " + tableName + " WHERE 1=0", conn ?? GetConnection());
            DbDataReader dbReader = null;
            DataTable dtSchema = null;
            try
            {
                // KeyInfo is needed for the schema table to contain the IsKey column.
                dbReader = cmdGetSchema.ExecuteReader(CommandBehavior.KeyInfo);
                dtSchema = dbReader.GetSchemaTable();
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
                if (!connGiven && cmdGetSchema.Connection != null)
                    ReleaseConnection(cmdGetSchema.Connection);
            }
            // The query is deferred: the schema table has been read already, but filtering runs
            // only when the caller enumerates the result.
            var pkeys = from row in dtSchema.AsEnumerable()
                        where row.Field<bool>("IsKey")
                        select row.Field<string>("ColumnName");
            return pkeys;
        }

        /// <summary>
        /// The schema kinds GetSchema and TableMetaExists can be asked for; Tables, Links and Views
        /// share one underlying collection.
        /// </summary>
        public enum DbSchemaTarget { DataTypes, Tables, Links, Views, Columns, Indexes, PrimaryKeys, ForeignKeys}
        /// <summary>
        /// Maps the requested kind to an ADO.NET schema collection and reads it from the caller's
        /// connection or a borrowed one. Restrictions are given in the order catalog, schema,
        /// table, column. ForeignKeys has no mapping and throws NotImplementedException, while
        /// other errors are logged and rethrown.
        /// </summary>
        public virtual DataTable GetSchema(DbSchemaTarget schemaTarget = DbSchemaTarget.Tables, string tableName = null, string columnName = null, DbConnection conn = null)
        {
            DataTable retVal;
            // http://msdn.microsoft.com/en-us/library/system.data.oledb.oledbschemaguid.columns.aspx

            string[] system_check_restrictions = null;
            string mapped_schema_target = null;

            switch (schemaTarget)
            {
                case DbSchemaTarget.DataTypes: mapped_schema_target = "DataTypes"; break;
                // Tables, links and views all come from the "Tables" collection; TableMetaExists
                // separates them afterwards by TABLE_TYPE.
                case DbSchemaTarget.Tables:
                case DbSchemaTarget.Links:
                case DbSchemaTarget.Views: mapped_schema_target = "Tables"; break;
                case DbSchemaTarget.Columns: mapped_schema_target = "Columns"; // [TABLE_CATALOG],[TABLE_SCHEMA],[TABLE_NAME],[COLUMN_NAME]
                    system_check_restrictions = new string[] { null, null, tableName, columnName }; break;
                case DbSchemaTarget.Indexes: mapped_schema_target = "Indexes";
                    system_check_restrictions = new string[] { null, null, tableName, null }; break;
                // Primary keys are read from the "IndexColumns" collection, restricted by table
                // and column.
                case DbSchemaTarget.PrimaryKeys: mapped_schema_target = "IndexColumns";
                    system_check_restrictions = new string[] { null, null, tableName, columnName }; break;
                case DbSchemaTarget.ForeignKeys:
                    mapped_schema_target = null;
                    break;
            }
            if (mapped_schema_target == null)
                throw new NotImplementedException(string.Format("{0}.{1} does not support provided set of arguments: Table='{2}', SchemaTarget={3}, Connection={4}", GetType().Name, GetCallerProcName(), tableName, schemaTarget, conn));

            try
            {
                if (conn == null)
                {
                    conn = GetConnection();
                    try
                    {
                        retVal = system_check_restrictions == null ?
                            conn.GetSchema(mapped_schema_target) :
                            conn.GetSchema(mapped_schema_target, system_check_restrictions);
                    }
                    finally
                    {
                        ReleaseConnection(conn);
                    }
                }
                else
                    retVal = system_check_restrictions == null ?
                        conn.GetSchema(mapped_schema_target) :
                        conn.GetSchema(mapped_schema_target, system_check_restrictions);
            }
            catch (Exception ex)
            {
                log.Error("GetSchema error happened for: Table='{0}', SchemaTarget={1}, Connection={2}",
                    tableName, schemaTarget, conn);
                WTDebug.Exception2Console(ex);
                throw;
            }
            return retVal;
        }
        /// <summary>
        /// Returns <see cref="List{String}"/> of table names that exist in the database out of the table array
        /// provided by <paramref name="tableNamesForCheck"/>
        /// </summary>
        /// <param name="tableNamesForCheck">Table names to check if exists in the database behind <see cref="DbConnection"/> provided by <paramref name="conn"/></param>
        /// <param name="conn">The database connection to check tables with, pass NULL to make the function obtain a temporary connection</param>
        /// <returns>List of existing tables as a subset of <paramref name="tableNamesForCheck"/></returns>
        public List<string> ExcludeMissingTables(string[] tableNamesForCheck, DbConnection conn = null)
        {
            // Reads the full table list once and keeps the names found in tableNamesForCheck,
            // compared without regard to case; the names are returned as the database spells them.
            var tables = GetSchema(DbSchemaTarget.Tables, conn: conn);
            return (from dr in tables.AsEnumerable()
                    where tableNamesForCheck.Contains(dr["TABLE_NAME"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                    select dr["TABLE_NAME"].ToString()).ToList();
        }

        public virtual bool TableMetaExists(string tableName, DbSchemaTarget schemaTarget = DbSchemaTarget.Tables, DbConnection conn = null)
        {
            // Tables, Links and Views each set the accepted TABLE_TYPE values; index and key
            // searches throw instead.
            string[] tableTypes = new string[] { };
            switch (schemaTarget)
            {
                case DbSchemaTarget.Tables:
                    // Both spellings are accepted, so providers that report either "TABLE" or
                    // "BASE TABLE" match.
                    tableTypes = new string[] { "TABLE", "BASE TABLE" }; break;
                case DbSchemaTarget.Links:
                    tableTypes = new string[] { "LINK", "PASS-THROUGH" }; break;
                case DbSchemaTarget.Views:
                    tableTypes = new string[] { "VIEW" }; break;
                case DbSchemaTarget.Indexes: throw new NotImplementedException("TableMetaExists: Search of indexes is not implemented yet");
                case DbSchemaTarget.PrimaryKeys: throw new NotImplementedException("TableMetaExists: Search of primary keys is not implemented yet");
                case DbSchemaTarget.ForeignKeys: throw new NotImplementedException("TableMetaExists: Search of foreign keys is not implemented yet");
            }
            // Both the table name and the type are compared without regard to case.
            return (from dr in GetSchema(schemaTarget, conn: conn).AsEnumerable()
                    where tableName.Equals(dr["TABLE_NAME"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                    && tableTypes.Contains(dr["TABLE_TYPE"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                    select dr).Any();
        }

        /// <summary>
        /// Links are checked first. An existing link whose target cannot be read, seen through
        /// GetColumns failing, counts as missing and the local tables are not checked. Only when no
        /// link has that name is the ordinary table list consulted.
        /// </summary>
        public bool TableExists(string tableName, bool checkColumns = true)
        {
            if(TableMetaExists(tableName, DbSchemaTarget.Links))
            {
                try
                {
                    // A successful check caches the link's column list in ColumnsOfTables.
                    if (checkColumns)
                        GetColumns(tableName);
                }
                catch(Exception)
                {
                    return false;
                }
                return true;
            } 
            return TableMetaExists(tableName);
        }
        public bool ViewExists(string viewName)
        {
            return TableMetaExists(viewName, DbSchemaTarget.Views);
        }
        /// <summary> Retrieves current field properties
        /// Note that some properties are only valid if you use the KeyInfo parameter. For example, DataReader.GetSchemaTable will not return key metadata unless you also request key information using KeyInfo. (Source ADO.NET docs)
        /// </summary> 
        /// <returns>Row in DB schema describing the field, contents of this DataRow vary with DB/data provider</returns> 
        public DataRow GetFieldProperties(string tableName, string fieldName, DbConnection conn = null)
        {
            // The field name is wrapped in square brackets; the table name is used as given.
            DbCommand cmd = GetCommand("SELECT [" + fieldName + "] FROM " + tableName);
            if (conn == null)
            {
                conn = GetConnection();
                DataRow dr;
                try
                {
                    dr = GetFieldProperties(cmd, conn);
                }
                finally
                {
                    ReleaseConnection(conn);
                }
                return dr;
            }
            return GetFieldProperties(cmd, conn);
        }

        /// <summary>
        /// With KeyInfo the schema row also holds key details; the row comes from a schema table
        /// that is independent of the reader, so it remains usable after the reader is closed.
        /// </summary>
        private DataRow GetFieldProperties(DbCommand cmd, DbConnection conn)
        {
            cmd.Connection = conn;
            using (var reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                return reader.GetSchemaTable().Rows[0];
        }

        public void CreateView(string viewName, string selectQuery)
        {
            // Opens WTConnection itself, so the view is created even when the provider was never
            // opened.
            if (!IsConnectionActive)
                OpenConnection();
            // An existing view is dropped first; a failed drop is only logged, and the following
            // CREATE VIEW reports any real conflict.
            if (ViewExists(viewName))
                try
                {
                    ExecuteNonQuery("DROP VIEW " + viewName);
                }
                catch (Exception e)
                {
                    log.Error(e.ToString());
                    // ignore the view is not dropped since the view may not be there
                };
            ExecuteNonQuery(string.Format("CREATE VIEW {0} as {1}", viewName, selectQuery));
        }
        #endregion Meta methods
        #region Abstract/virtual methods (some are to be implemented)
        /// <summary>
        /// These type and nullability mappings throw in the base class and must be provided by each
        /// concrete provider.
        /// </summary>
        public virtual DbType GetFieldTypeByName(string typeName)
        {
            throw new NotImplementedException("GetFieldTypeByName(string) must be implemented by inheritors");
        }
        public virtual DbType GetFieldTypeByProviderDbType(object providerDbType)
        {
            throw new NotImplementedException("GetFieldTypeByProviderDbType(int) must be implemented by inheritors");
        }
        public virtual bool IsNullableField(object metaIsNullable)
        {
            throw new NotImplementedException("IsNullableField(object) must be implemented by inheritors");
        }

        #endregion Abstract/virtual methods
        #region Helper methods
        /// <summary>
        /// Sorts out the columns both existing in the first list and the second one.
        /// </summary>
        /// <param name="cols1">List of column names to find the intersection on</param>
        /// <param name="cols2">List of column names to find the intersection with</param>
        /// <returns>List of column names that are contained both in <paramref name="cols1"/> and <paramref name="cols2"/></returns>
        public static List<string> GetSameColumns(List<string> cols1, List<string> cols2) 
        {
            // Intersect keeps the order of cols1, drops duplicates and compares names
            // case-sensitively, so ["Id","Name"] with ["name","Id"] gives ["Id"].
            return cols1.Intersect(cols2).ToList();
        }

        #endregion
        /// <summary>
        /// Adds one row from parallel name and value arrays; columnValues must be at least as long
        /// as columnNames. The same table is returned so calls can be chained.
        /// </summary>
        public static DataTable AddRow(DataTable dt, string[] columnNames, object[] columnValues)
        {
            DataRow r = dt.NewRow();
            for (int j = 0; j < columnNames.Length; j++)
                r[columnNames[j]] = columnValues[j];
            dt.Rows.Add(r);
            return dt;
        }
        #region IDisposable Members

        /// <summary>
        /// Only closes an open connection; the instance stays in WTDataProviderPool and can be
        /// opened again through GetInstance&lt;T&gt;.
        /// </summary>
        public void Dispose()
        {
            if (this.IsConnectionActive)
                CloseConnection();
        }

        #endregion
        #region Abstract members & methods
        /// <summary>
        /// Each provider returns a command of its own type; GetPrimaryKeys passes a connection as
        /// the second argument, and the other callers pass only the SQL.
        /// </summary>
        public virtual DbCommand GetCommand(string sql, DbConnection conn = null, DbTransaction transaction = null)
        {
            throw new NotImplementedException("Inheritors must override GetCommand returning a proper instance");
        }

        public virtual DbParameter GetDbParameter(string name, DbType dataType, int size, string srcColumn)
        {
            throw new NotImplementedException("Inheritors must override GetDBParameter(string name, DbType dataType, int size, string srcColumn) returning a proper instance");
        }

        /// <summary>
        /// Creates a DateTime-typed parameter with no size or source column and sets its value;
        /// GetCommand uses it for every DateTime value.
        /// </summary>
        public virtual DbParameter GetDbParameterOfDateTime(string name, DateTime value)
        {
            var retVal = GetDbParameter(name, DbType.DateTime, 0, null);
            retVal.Value = value;
            return retVal;
        }
        public virtual DbParameter GetDbParameter(string name, object value)
        {
            throw new NotImplementedException("Inheritors must override GetDBParameter(string name, object value) returning a proper instance");
        }

        public virtual DbDataAdapter GetDbDataAdapter(DbCommand dbCmd)
        {
            throw new NotImplementedException("Inheritors must override GetDbDataAdapter returning a proper instance");
        }
        public virtual string GetConnectionString()
        {
            throw new NotImplementedException("Inheritors must override GetConnectionString returning a proper string");
        }

        public virtual DbConnectionStringBuilder GetDbConnectionStringBuilder(string connString)
        {
            throw new NotImplementedException("Inheritors must override DbConnectionStringBuilder returning a proper instance");
        }
        #endregion
        /// <summary>
        /// Builds a parameter from the meta definition of the field, found after removing square
        /// brackets from the name. The parameter name comes from
        /// WTDataBoundMetaDescriptor.FieldNameToParamName; type, length and source column come from
        /// the definition; and it is nullable unless the field is required.
        /// </summary>
        DbParameter GetCommandParameterDefinition(string tableName, string fieldName)
        {
            var fieldMetaDef = DBMetaCfg.GetFieldDefinition(tableName, fieldName.UnwrapSquareBrackets());
            DbParameter retVal = GetDbParameter(WTDataBoundMetaDescriptor.FieldNameToParamName(fieldMetaDef.Name), fieldMetaDef.Type, fieldMetaDef.Length, fieldMetaDef.ColumnName);
            retVal.IsNullable = !fieldMetaDef.Required;
            return retVal;
        }

        /// <summary>
        /// Adds parameters in the order of fieldNames, after clearing the existing ones when asked.
        /// A failing field is reported with its table and name, and parameters added before it stay
        /// on the command.
        /// </summary>
        public void AddCommandParameters(DbCommand cmd, string tableName, string[] fieldNames, bool resetBeforeAdding = false)
        {
            if (resetBeforeAdding)
                cmd.Parameters.Clear();
            foreach(var fn in fieldNames)
            {
                try
                {
                    cmd.Parameters.Add(GetCommandParameterDefinition(tableName, fn));
                }
                catch(Exception e)
                {
                    throw new WTDataProviderException($"An error has occured when adding command parameter '{tableName}.{fn}' to {cmd.GetType().Name} command ('{cmd.CommandText}')", e);
                }
            }
        }
        /// <summary>
        /// Empty hook in the base class; providers whose linked data arrives with a delay override
        /// it to wait for the linked table.
        /// </summary>
        public virtual void WaitForDataFromLinkedTable(string tableName = "WTData")
        {
        }
        /// <summary>
        /// Empty hook in the base class; overrides may wait up to the given number of milliseconds.
        /// </summary>
        public virtual void WaitForData(int ms = 6000)
        {
        }
        /// <summary>
        /// Enters the monitor of a non-null object when created and exits it when disposed. Dispose
        /// it exactly once, on the thread that created it, because Monitor.Exit must run on the
        /// thread that owns the lock.
        /// </summary>
        public class Lock : IDisposable
        {
            private readonly object _lockObject;
            public Lock(object lockObject)
            {
                _lockObject = lockObject;
                if (_lockObject != null)
                    System.Threading.Monitor.Enter(_lockObject);
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            protected virtual void Dispose(bool disposing) 
            {
                if (_lockObject != null)
                    System.Threading.Monitor.Exit(_lockObject);
            }
        }
        // DB catalog (file) contents should not be refresehd during the application exists, so the pool of open conneections is not cleared
        private static readonly Dictionary<string, WTDataProvider> WTDataProviderPool = new Dictionary<string, WTDataProvider>();
        // supports version OBRETIX (*.MDE) logon procedure when the LanriNor version can be identified before WTConnection is opened
        private static Version _WTVersion = null;
    }
}
