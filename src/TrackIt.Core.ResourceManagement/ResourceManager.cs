namespace TrackIt.Core.ResourceManagement
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.Credential;
    using TrackIt.Core.DataAccess;

    /// <summary>
    /// Gives the strings of a resource library, compiled into this assembly from .resx files, in
    /// one culture, together with the custom strings that the database holds for that library and
    /// culture.
    /// </summary>
    public class ResourceManager
    {
        private string _libraryName;
        private CultureInfo _cultureInfo;
        private System.Resources.ResourceManager _library;

        /// <summary>
        /// The custom strings by key, as last read or set, guarded by the lock below.
        /// </summary>
        private Dictionary<string, string> _customStrings;
        private object _customStringsLock = new object();
        private int _resourceSetVersion;

        /// <summary>
        /// Creates a resource manager over the named resource library for the supplied culture,
        /// and reads the custom strings stored for them.
        /// </summary>
        public ResourceManager(string libraryName, CultureInfo culture)
        {
            _libraryName = libraryName;
            _cultureInfo = culture;
            //--The .resx files in Resources/ are compiled under the root namespace, TrackIt.
            _library = new System.Resources.ResourceManager("TrackIt.Resources." + libraryName, typeof(ResourceManager).Assembly);
            Reinitialize();
        }

        /// <summary>
        /// Gets the culture of the strings.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get { return _cultureInfo; }
        }

        /// <summary>
        /// Gets the version of the stored resource set that this manager last read.
        /// </summary>
        public int ResourceSetVersion
        {
            get { return _resourceSetVersion; }
        }

        /// <summary>
        /// Gets the custom string for the key if one is set, else the library's string; null when
        /// neither exists.
        /// </summary>
        public string this[string key]
        {
            get { return GetCustomString(key) ?? GetDefaultString(key); }
        }

        /// <summary>
        /// Returns the library's string for the key in this culture, falling back to the parent
        /// cultures; null when there is none.
        /// </summary>
        public string GetDefaultString(string key)
        {
            return _library.GetString(key, _cultureInfo);
        }

        /// <summary>
        /// Returns the custom string for the key in this culture; null when none is set.
        /// </summary>
        public string GetCustomString(string key)
        {
            lock (_customStringsLock)
            {
                string _value;
                _customStrings.TryGetValue(key, out _value);
                return _value;
            }
        }

        /// <summary>
        /// Stores a custom string for the key in this library and culture, and changes the version
        /// of the stored resource set.
        /// </summary>
        public void SetCustomString(SecurityCredentials credentials, string key, string value)
        {
            using (DBSession _session = DBSession.OpenNew(credentials).Connect())
            using (SqliteCommand _command = _session.CreateCommand(
                "INSERT OR REPLACE INTO CustomString (LibraryName, CultureName, StringKey, Value) VALUES ($library, $culture, $key, $value);" +
                "INSERT INTO ResourceSet (LibraryName, CultureName, Version) VALUES ($library, $culture, 1) " +
                "ON CONFLICT (LibraryName, CultureName) DO UPDATE SET Version = Version + 1;"))
            {
                _command.Parameters.AddWithValue("$library", _libraryName);
                _command.Parameters.AddWithValue("$culture", _cultureInfo.Name);
                _command.Parameters.AddWithValue("$key", key);
                _command.Parameters.AddWithValue("$value", (object)value ?? DBNull.Value);
                _command.ExecuteNonQuery();
            }

            lock (_customStringsLock)
            {
                _customStrings[key] = value;
            }
        }

        /// <summary>
        /// Reads the version of the stored resource set and its custom strings again.
        /// </summary>
        public void Reinitialize()
        {
            Dictionary<string, string> _readStrings = new Dictionary<string, string>();
            int _readVersion;

            using (DBSession _session = DBSession.OpenNew(null).Connect())
            {
                using (SqliteCommand _command = _session.CreateCommand("SELECT Version FROM ResourceSet WHERE LibraryName = $library AND CultureName = $culture"))
                {
                    _command.Parameters.AddWithValue("$library", _libraryName);
                    _command.Parameters.AddWithValue("$culture", _cultureInfo.Name);
                    _readVersion = Convert.ToInt32(_command.ExecuteScalar());
                }

                using (SqliteCommand _command = _session.CreateCommand("SELECT StringKey, Value FROM CustomString WHERE LibraryName = $library AND CultureName = $culture"))
                {
                    _command.Parameters.AddWithValue("$library", _libraryName);
                    _command.Parameters.AddWithValue("$culture", _cultureInfo.Name);
                    using (SqliteDataReader _reader = _command.ExecuteReader())
                    {
                        while (_reader.Read())
                        {
                            _readStrings[_reader.GetString(0)] = _reader.IsDBNull(1) ? null : _reader.GetString(1);
                        }
                    }
                }
            }

            lock (_customStringsLock)
            {
                _customStrings = _readStrings;
                _resourceSetVersion = _readVersion;
            }
        }
    }
}
