namespace TrackIt.Core.Configuration
{
    using System;
    using System.Xml.Linq;
    using Microsoft.Data.Sqlite;
    using TrackIt.Framework.Component;

    /// <summary>
    /// The configuration store: the root sections that the database holds, each under the path
    /// of its locator.
    /// </summary>
    public class Configuration : ServiceComponent
    {
        internal Configuration()
            : base(null)
        {
        }

        /// <summary>
        /// Returns the root section that the locator points at, or null when there is none.
        /// </summary>
        public ConfigurationSection GetRootSection(ConfigurationLocator locator)
        {
            using (SqliteCommand _command = Session.CreateCommand("SELECT Section, Data FROM ConfigurationSection WHERE Locator = $locator"))
            {
                _command.Parameters.AddWithValue("$locator", locator.Path);
                using (SqliteDataReader _reader = _command.ExecuteReader())
                {
                    if (!_reader.Read())
                        return null;

                    ConfigurationData _data = new ConfigurationData();
                    _data.Content = _reader.IsDBNull(1) ? null : (byte[])_reader.GetValue(1);
                    return ConfigurationSection.FromXml(XElement.Parse(_reader.GetString(0)), _data);
                }
            }
        }

        /// <summary>
        /// Stores the section as the root section that the locator points at.
        /// </summary>
        public void SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            using (SqliteCommand _command = Session.CreateCommand("INSERT OR REPLACE INTO ConfigurationSection (Locator, Section, Data) VALUES ($locator, $section, $data)"))
            {
                _command.Parameters.AddWithValue("$locator", locator.Path);
                _command.Parameters.AddWithValue("$section", section.ToXml().ToString(SaveOptions.DisableFormatting));
                byte[] _content = section.ConfigurationData == null ? null : section.ConfigurationData.Content;
                _command.Parameters.AddWithValue("$data", (object)_content ?? DBNull.Value);
                _command.ExecuteNonQuery();
            }
        }
    }
}
