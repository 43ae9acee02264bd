/*
 * Takes one database path, creates that file from the Localization.sql script beside the
 * executable when it does not exist, and records the path in AppContext so every later database
 * session opens it. It then prints the system culture, the supported languages, and for two
 * cultures a metadata label, a resource text and a formatted localized string. Last, it changes
 * the language preference of the technician "anna", saves it and reads it back.
 */
namespace TrackIt.Examples
{
    using System;
    using System.IO;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.BOM;
    using TrackIt.Core.DataAccess;
    using TrackIt.Core.Localization;

    /// <summary>
    /// Plays the calling program's part: names the database, creating it from the shipped script
    /// when the file does not exist yet, and prints what the localization component gives.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any count other than one argument prints the usage and ends with exit code 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: LocalizationExample <database file>");
                return 1;
            }

            // The path is resolved once against the current directory, so creation and the stored
            // setting use the same absolute path.
            string _databaseFile = Path.GetFullPath(args[0]);
            if (!File.Exists(_databaseFile))
            {
                // This connection uses the default mode, which creates the missing file;
                // DBSession.Connect opens in ReadWrite mode, which does not create it.
                using (SqliteConnection _connection = new SqliteConnection("Data Source=" + _databaseFile))
                {
                    _connection.Open();
                    SqliteCommand _command = _connection.CreateCommand();
                    // The whole script runs as one command; Microsoft.Data.Sqlite executes each
                    // statement in the text in turn.
                    _command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "Localization.sql"));
                    _command.ExecuteNonQuery();
                }
                Console.WriteLine("Created the database " + _databaseFile);
            }
            // This must come before the first Localization call, because DBSession.Connect throws
            // when the setting is empty.
            AppContext.SetData(DBSession.DatabaseFileSetting, _databaseFile);

            Console.WriteLine("System culture: " + Localization.SystemCultureName);
            foreach (LanguageDetail _language in Localization.ConfigurationManager.SystemLanguageConfiguration.SupportedLanguages)
            {
                Console.WriteLine("Supported language: {0} ({1}, {2}, {3})", _language.Name, _language.LocalizedName, _language.CultureName, _language.TranslatId);
            }

            foreach (string _cultureName in new string[] { "en-US", "de-DE" })
            {
                ILocalizer _localizer = Localization.GetLocalizer(_cultureName);
                // The LocalizedString uses the label of metadata 4 as a format string, filled with
                // 42 and "Anna".
                Console.WriteLine("{0}: label of metadata 2 = {1}; Common_Save = {2}; {3}", _cultureName, _localizer.GetLabelLocalized(2),
                    _localizer["Common_Save"], Localization.GetLocalizedString(_localizer, new LocalizedString(4, 42, "Anna")));
            }

            TechnicianLanguageConfiguration _technician = Localization.ConfigurationManager.GetTechnicianLanguageConfiguration("anna");
            Console.WriteLine("Language preference of anna: " + _technician.LanguagePreference.Name);
            _technician.LanguagePreference = Localization.ConfigurationManager.SystemLanguageConfiguration.SupportedLanguages.GetDetailByLanguageName("German");
            _technician.SaveChanges();
            // A new GetTechnicianLanguageConfiguration call reads the preference back, rather than
            // the object changed above.
            Console.WriteLine("Saved, and read back: " + Localization.ConfigurationManager.GetTechnicianLanguageConfiguration("anna").LanguagePreference.Name);
            return 0;
        }
    }
}
