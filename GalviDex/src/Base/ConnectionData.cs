namespace GalviDex.Base
{
    /// <summary>
    /// What a connection is made of: the data source and the logon.
    /// </summary>
    public abstract class ConnectionData
    {
        public string Datasource { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public bool IsPasswordless { get { return string.IsNullOrEmpty(Password); } }

        /// <summary>
        /// Drops the password, so the same connection is tried without one.
        /// </summary>
        public void Clear()
        {
            Password = "";
        }
    }
}
