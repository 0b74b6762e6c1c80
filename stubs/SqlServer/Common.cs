// Stand-in for Microsoft.SqlServer.Management.Common (SMO's connection classes) and for the SQL
// Server behind it: the only server is this machine, and its databases are files <name>.sql in
// the folder that SQL_STANDIN_DIR names (default: sql-standin in the temp folder).
using System;
using System.Data.SqlClient;
using System.IO;

namespace Microsoft.SqlServer.Management.Common
{
    [Flags]
    public enum ExecutionTypes
    {
        Default = 0,
        ContinueOnError = 2
    }

    public class ConnectionFailureException : Exception
    {
        public ConnectionFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ServerConnection
    {
        string m_connectionString = string.Empty;
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        /// <summary>
        /// The Initial Catalog of the connection string.
        /// </summary>
        public string DatabaseName
        {
            get { return new SqlConnectionStringBuilder(m_connectionString).InitialCatalog; }
        }

        bool m_isOpen;
        public bool IsOpen
        {
            get { return m_isOpen; }
        }

        public void Connect()
        {
            CheckServer();
            m_isOpen = true;
        }

        /// <summary>
        /// Throws unless the Data Source names this machine: localhost, ".", "(local)" or the
        /// machine's name, with or without \instance or ,port. Credentials are not checked.
        /// </summary>
        public void CheckServer()
        {
            string dataSource = new SqlConnectionStringBuilder(m_connectionString).DataSource;
            string host = dataSource.Split('\\', ',')[0].Trim();
            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host == "."
                || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)
                || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return;
            throw new ConnectionFailureException("Failed to connect to server " + dataSource + ".",
                new IOException("The server was not found or was not accessible: " + dataSource));
        }

        /// <summary>
        /// The folder that holds the database files.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SQL_STANDIN_DIR");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "sql-standin");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
