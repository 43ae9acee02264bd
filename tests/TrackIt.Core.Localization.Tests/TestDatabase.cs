[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TrackIt.Core.Localization.Tests
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.DataAccess;
    using Xunit;

    /// <summary>
    /// Creates the tests' database from the shipped script, with the rows only the tests use, and
    /// points the database setting at it before any test runs. The tests share the component's
    /// process-wide state, so they run one at a time.
    /// </summary>
    internal static class TestDatabase
    {
        [ModuleInitializer]
        internal static void Create()
        {
            string _databaseFile = Path.Combine(Path.GetTempPath(), "localization-tests-" + Guid.NewGuid().ToString("N") + ".db");
            using (SqliteConnection _connection = new SqliteConnection("Data Source=" + _databaseFile))
            {
                _connection.Open();
                SqliteCommand _command = _connection.CreateCommand();
                _command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "Localization.sql")) +
                    "INSERT INTO Metadata (Id, LabelKey) VALUES (90, 'Missing_Key'), (91, 'Priority_Label'), (92, 'Reinitialize_Label');";
                _command.ExecuteNonQuery();
            }
            AppContext.SetData(DBSession.DatabaseFileSetting, _databaseFile);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { SqliteConnection.ClearAllPools(); File.Delete(_databaseFile); };
        }
    }
}
