// Stand-in for the program's database server: a session on a SQLite database file.
namespace TrackIt.Core.DataAccess
{
    using System;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.Credential;
    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// A session on the database. The hosting program names the database file at its start with
    /// <c>AppContext.SetData(DBSession.DatabaseFileSetting, path)</c>.
    /// </summary>
    public class DBSession : IDisposable
    {
        /// <summary>
        /// The name of the application setting that holds the path of the database file.
        /// </summary>
        public const string DatabaseFileSetting = "TrackIt.Core.DataAccess.DatabaseFile";

        private SecurityCredentials _credentials;
        private SqliteConnection _connection;

        private DBSession(SecurityCredentials credentials)
        {
            _credentials = credentials;
        }

        /// <summary>
        /// Gets the credentials the session was opened with.
        /// </summary>
        public SecurityCredentials Credentials
        {
            get { return _credentials; }
        }

        /// <summary>
        /// Creates a session for the supplied credentials; <see cref="Connect"/> opens it.
        /// </summary>
        public static DBSession OpenNew(SecurityCredentials credentials)
        {
            return new DBSession(credentials);
        }

        /// <summary>
        /// Connects the session to the database file and returns it.
        /// </summary>
        public DBSession Connect()
        {
            string _databaseFile = AppContext.GetData(DatabaseFileSetting) as string;
            if (String.IsNullOrEmpty(_databaseFile))
                throw new FrameworkException("The database file is not set: set " + DatabaseFileSetting + " at the start of the program.");

            SqliteConnectionStringBuilder _builder = new SqliteConnectionStringBuilder();
            _builder.DataSource = _databaseFile;
            _builder.Mode = SqliteOpenMode.ReadWrite;
            _connection = new SqliteConnection(_builder.ToString());
            _connection.Open();
            return this;
        }

        /// <summary>
        /// Detaches an object read through this session so that it can be used after the session
        /// is closed. The objects read here are plain copies of their rows, so they stay usable as
        /// they are.
        /// </summary>
        public void Detach(object entity)
        {
        }

        /// <summary>
        /// Creates a command on the connection of the session.
        /// </summary>
        internal SqliteCommand CreateCommand(string commandText)
        {
            SqliteCommand _command = _connection.CreateCommand();
            _command.CommandText = commandText;
            return _command;
        }

        /// <summary>
        /// Closes the session; closing it again does nothing.
        /// </summary>
        public void Close()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
