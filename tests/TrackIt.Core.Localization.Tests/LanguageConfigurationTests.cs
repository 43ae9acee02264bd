/*
 * Checks the system-wide and per-technician language settings against the shared test database:
 * the supported languages and their lookups, how saving the system language updates both the
 * component's configuration section and a stored INI-style config file, how a failed load is
 * retried, and how technician preferences fall back to the system language. Tests that change
 * stored state restore English in finally blocks, because the tests run one at a time over the
 * same process-wide state and later tests expect English. Helpers read and write the config file
 * through the Configuration store as ASCII bytes, and one edits the component section's raw text
 * with SQL.
 */
namespace TrackIt.Core.Localization.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.Configuration;
    using TrackIt.Core.DataAccess;
    using Xunit;

    public class LanguageConfigurationTests
    {
        /// <summary>
        /// Locator of the stored config file whose content the tests set and compare.
        /// </summary>
        private static readonly ConfigurationLocator ConfigFileLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("TrackItConfig");

        [Fact]
        public void SavingTheSystemLanguageStoresItInTheComponentSectionAndTheConfigFile()
        {
            // Changes saved through this shared instance persist for every later test, hence the
            // restore in the finally block.
            SystemLanguageConfiguration _configuration = Localization.ConfigurationManager.SystemLanguageConfiguration;
            LanguageDetailCollection _languages = _configuration.SupportedLanguages;
            // The languages come in this order, and the fresh database starts with English as the
            // system language.
            Assert.Equal(new[] { "English", "German", "Spanish", "French", "Portuguese" }, _languages.Select(language => language.Name));
            Assert.Equal("English", _configuration.SystemLanguage.Name);
            LanguageDetail _german = _languages.GetDetailByCultureName("de-DE");
            Assert.Same(_german, _languages.GetDetailByLanguageName("German"));
            // Culture-name lookup is case-sensitive, so "de-de" finds nothing while "de-DE" does.
            Assert.Null(_languages.GetDetailByCultureName("de-de"));
            Assert.True(_configuration.IsTranslatIdSupported(1031));
            Assert.False(_configuration.IsTranslatIdSupported(9999));

            // With CRLF line ends and LANGID=1033, the save must rewrite only the LANGID value:
            // the expected file below keeps every other key and every CRLF and has LANGID=1031.
            SetConfigFile("[General]\r\nNAME=Help desk\r\n[International]\r\nLANGID=1033\r\nDATEFORMAT=1\r\n");
            // Counted before the save so the same count afterwards shows the save left no extra
            // matching file in the temp folder.
            int _temporaryFiles = Directory.GetFiles(Path.GetTempPath(), "*Trackit.cfg").Length;
            try
            {
                _configuration.SystemLanguage = _german;
                _configuration.SaveChanges();

                // A new instance reads the language back from storage instead of the changed
                // instance's memory.
                Assert.Equal("German", new SystemLanguageConfiguration().SystemLanguage.Name);
                using (Configuration _store = ConfigurationFactory.GetInstance())
                {
                    // The component's own section keeps the default language under
                    // SupportedLanguages/defaultLanguage.
                    ConfigurationSection _componentSection = _store.GetRootSection(ConfigurationLocatorFactory.GetSystemConfigurationLocator("TrackIt.Core.Localization"));
                    Assert.Equal("German", _componentSection.GetSubsection("SupportedLanguages").GetStringParameterValue("defaultLanguage"));
                    Assert.Equal("[General]\r\nNAME=Help desk\r\n[International]\r\nLANGID=1031\r\nDATEFORMAT=1\r\n",
                        Encoding.ASCII.GetString(_store.GetRootSection(ConfigFileLocator).ConfigurationData.Content));
                }
                Assert.Equal(_temporaryFiles, Directory.GetFiles(Path.GetTempPath(), "*Trackit.cfg").Length);
            }
            finally
            {
                // Saving English again returns both the section and the config file to what the
                // other tests expect.
                _configuration.SystemLanguage = _languages.GetDetailByLanguageName("English");
                _configuration.SaveChanges();
            }
        }

        [Fact]
        public void SavingTheSystemLanguageAddsTheMissingSectionOrKeyToTheConfigFile()
        {
            SystemLanguageConfiguration _configuration = Localization.ConfigurationManager.SystemLanguageConfiguration;

            // With no International section, saving appends one holding LANGID after the last
            // line, keeping the LF line ends.
            SetConfigFile("[General]\nNAME=Help desk\n");
            _configuration.SaveChanges();
            Assert.Equal("[General]\nNAME=Help desk\n[International]\nLANGID=1033\n", GetConfigFile());

            // With the section present but no LANGID, the key goes after the section's last key,
            // before the blank line and the next section.
            SetConfigFile("[International]\nDATEFORMAT=1\n\n[General]\n");
            _configuration.SaveChanges();
            Assert.Equal("[International]\nDATEFORMAT=1\nLANGID=1033\n\n[General]\n", GetConfigFile());
        }

        [Fact]
        public void SupportedLanguagesThatFailedToLoadAreLoadedByTheNextConstruction()
        {
            // Clears the cached supported languages so the next construction really loads them
            // from the edited section.
            typeof(SystemLanguageConfiguration).GetField("_supportedLanguages", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // A non-numeric translatId makes loading throw FormatException.
            ReplaceInComponentSection("translatId=\"1033\"", "translatId=\"x\"");
            try
            {
                Assert.Throws<FormatException>(() => new SystemLanguageConfiguration());
            }
            finally
            {
                // Restored before the final check, so the following construction reads valid text.
                ReplaceInComponentSection("translatId=\"x\"", "translatId=\"1033\"");
            }

            // Succeeding after the failure shows the failed load cached nothing that blocks a
            // retry.
            Assert.Equal(5, new SystemLanguageConfiguration().SupportedLanguages.Count);
        }

        [Fact]
        public void TechnicianPreferenceIsSavedForThatTechnicianAlone()
        {
            LocalizationConfigurationManager _manager = Localization.ConfigurationManager;
            LanguageDetailCollection _languages = _manager.SystemLanguageConfiguration.SupportedLanguages;
            TechnicianLanguageConfiguration _ben = _manager.GetTechnicianLanguageConfiguration("ben");
            _ben.LanguagePreference = _languages.GetDetailByLanguageName("French");
            _ben.SaveChanges();

            TechnicianLanguageConfiguration _anna = _manager.GetTechnicianLanguageConfiguration("anna");
            // A technician with no saved preference gets the system language.
            Assert.Equal("English", _anna.LanguagePreference.Name);
            _anna.LanguagePreference = _languages.GetDetailByLanguageName("German");
            _anna.SaveChanges();

            Assert.Equal("German", _manager.GetTechnicianLanguageConfiguration("anna").LanguagePreference.Name);
            Assert.Equal("French", _manager.GetTechnicianLanguageConfiguration("ben").LanguagePreference.Name);

            // Setting null clears the preference, and the getter falls back to the system language
            // again.
            _anna.LanguagePreference = null;
            Assert.Equal("English", _anna.LanguagePreference.Name);
        }

        [Fact]
        public void AnUnknownSavedLanguageFallsBackToTheSystemLanguage()
        {
            // Writes a language name that is not supported straight into the store, bypassing
            // TechnicianLanguageConfiguration.
            ConfigurationLocator _locator = ConfigurationLocatorFactory.GetTechnicianPreferencesLocator("carl");
            ConfigurationSection _section = new ConfigurationSection("TechnicianPreferences/carl", "/", null);
            _section.SetParameterValue("languagePreference", "Klingon");
            using (Configuration _store = ConfigurationFactory.GetInstance())
            {
                _store.SetSection(_locator, _section);
            }

            // The unknown name falls back to the system language instead of throwing.
            Assert.Equal("English", Localization.ConfigurationManager.GetTechnicianLanguageConfiguration("carl").LanguagePreference.Name);
        }

        private static void ReplaceInComponentSection(string oldText, string newText)
        {
            // The database file is the one TestDatabase creates and names in this AppContext
            // setting.
            using (SqliteConnection _connection = new SqliteConnection("Data Source=" + AppContext.GetData(DBSession.DatabaseFileSetting)))
            {
                _connection.Open();
                SqliteCommand _command = _connection.CreateCommand();
                _command.CommandText = "UPDATE ConfigurationSection SET Section = replace(Section, $old, $new) WHERE Locator = 'System/TrackIt.Core.Localization'";
                _command.Parameters.AddWithValue("$old", oldText);
                _command.Parameters.AddWithValue("$new", newText);
                // Exactly one updated row is required, so a wrong locator or no match fails here.
                Assert.Equal(1, _command.ExecuteNonQuery());
            }
        }

        private static void SetConfigFile(string content)
        {
            using (Configuration _store = ConfigurationFactory.GetInstance())
            {
                ConfigurationSection _section = _store.GetRootSection(ConfigFileLocator);
                _section.ConfigurationData.Content = Encoding.ASCII.GetBytes(content);
                // The changed section is written back before the store is disposed.
                _store.SetSection(ConfigFileLocator, _section);
            }
        }

        private static string GetConfigFile()
        {
            using (Configuration _store = ConfigurationFactory.GetInstance())
            {
                return Encoding.ASCII.GetString(_store.GetRootSection(ConfigFileLocator).ConfigurationData.Content);
            }
        }
    }
}
