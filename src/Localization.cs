namespace TrackIt.Core.Localization
{
    using System;
    using System.Collections.Generic;
    using TrackIt.Core.BOM;
    using TrackIt.Utility.Common;
    using TrackIt.Utility.Common.Logging;

    /// <summary>
    /// This class wraps other classes providing a facade for localized access
    /// to application resources. It provides access to various services and objects
    /// useful to the localization of the system.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Language code of the installer's default language, listed first in the installer
        /// languages.
        /// </summary>
        public const string DefaultInstallerLanguage = "en";

        /// <summary>
        /// Name of the current culture being used by the application 
        /// </summary>
        private static String _systemCultureName;
        /// <summary>
        /// Name of the default culture for the handheld application only
        /// </summary>
        private static String _defaultCultureName;

        //--The localization manager to get localized metadata.
        private static LocalizationConfigurationManager _configurationManager;

        //--A dictionary of locales by the culture name of the associated with the
        // locales that have been created and used
        private static Dictionary<string, ILocalizer> _localizers;

        /// <summary>
        /// List of languages currently being supported for the Installer back
        /// </summary>
        private static StringList _installerSupportedLanguages;

        /// <summary>
        /// Sync lock for the localizers dictionary.
        /// </summary>
        private static object _lock;

        #region Static Initializer


        /// <summary>
        /// Internal static constructor for the resource controller.
        /// </summary>
        static Localization()
        {
            // Order matters: the configuration manager must exist before the system culture is
            // read below.
            _configurationManager = new LocalizationConfigurationManager();

            _localizers = new Dictionary<string, ILocalizer>();

            // Initialize the language list currently being supported by the
            // installer back

            _installerSupportedLanguages = new StringList(new string[] { DefaultInstallerLanguage, "de", "es", "fr", "pt" });

            // The lock must be created here, in the static constructor, before any GetLocalizer
            // call.
            _lock = new object();
            
            //Defaults are set here
            _systemCultureName = ConfigurationManager.SystemLanguageConfiguration.SystemLanguage.CultureName;
            // The default culture starts as the system culture; setting it later changes what
            // GetDefaultLocalizer returns.
            _defaultCultureName = _systemCultureName;


        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="SystemCultureName"/> property.
        /// </summary>
        public static String SystemCultureName
        {
            get { return _systemCultureName; }
        }

        /// <summary>
        /// Gets or sets the <see cref="DefaultCultureName"/> property.
        /// </summary>
        public static String DefaultCultureName
        {
            get { return _defaultCultureName; }
            // Not validated; an unknown culture fails only when a localizer is next requested.
            set { _defaultCultureName = value; }
        }

        /// <summary>
        /// Gets the <see cref="ConfigurationManager"/> property.
        /// </summary>
        public static LocalizationConfigurationManager ConfigurationManager
        {
            get { return _configurationManager; }
        }

        /// <summary>
        /// Gets the supported language list for the Installer back
        /// </summary>
        public static StringList InstallerSupportedLanguages
        {
            get { return _installerSupportedLanguages; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns an instance of the localizer for the "current" user.
        /// </summary>
        /// <remarks>
        /// Setting the DefaultCultureName property changes this "current" user's language.
        /// If no user language is selected then the system default culture name is selected.
        /// </remarks>
        /// <returns>A <c>ILocalizer</c> instance for the current user.</returns>
        public static ILocalizer GetDefaultLocalizer()
        {
            // Resolved on each call, so a change to DefaultCultureName takes effect at once.
            return GetLocalizer(Localization.DefaultCultureName);
        }

        /// <summary>
        /// Returns an instance of the localizer for the supplied culture name.
        /// </summary>
        /// <param name="cultureName">
        /// The name of the culture to get a localizer of.
        /// </param>
        /// <returns>
        /// A <c>ILocalizer</c> instance for the specified culture name.
        /// </returns>
        public static ILocalizer GetLocalizer(string cultureName)
        {
            // Throws on a null or empty culture name before taking the lock.
            ValueUtility.AssertNotEmptyOrNullString("cultureName", cultureName);

            // Critical section.
            lock (_lock)
            {

                //--Use the culture name as the key into the dictionary of
                //--localizers we hold
                if (_localizers.ContainsKey(cultureName))
                {
                    // One localizer per culture name for the life of the process; entries are
                    // never removed.
                    return _localizers[cultureName];
                }

                //--Looks likes we will have to create a new localizer
                ILocalizer _localizerInstance = new Localizer(cultureName);
                // The constructor runs inside the lock, so a bad culture name throws here and
                // nothing is added.
                _localizers.Add(cultureName, _localizerInstance);
                return _localizerInstance;
            }
        }

        /// <summary>
        /// Resolves a localized string instance into its language specific text.
        /// </summary>
        /// <param name="localizer">The <c>Localizer</c> instance to use to get methadata information.</param>
        /// <param name="localizedString">The <c>LocalizedString</c> instance to resolve into language specific text.</param>
        /// <returns>A string containing the localized text for the language associated with the supplied localizer.</returns>
        public static string GetLocalizedString(ILocalizer localizer, LocalizedString localizedString)
        {
            ValueUtility.AssertNotNullObject("localizedString", localizedString);

            //--Start with the default text for the language.
            string _returnValue = localizedString.Text;

            //--Check for a metadata defined localization for this string.
            if (localizedString.IsMetadataDefined)
            {
                //--Current strings can only have substitutions based on the Label from 
                //--the metadata table.
                string _formatMessage = localizer.GetLabelLocalized(localizedString.UIFieldId.Value);
                // Same as Localizer.GetLocalizedString(LocalizedString), but uses the localizer
                // supplied; a null localizer throws only for metadata-defined strings.
                _returnValue = string.Format(_formatMessage, localizedString.SubstitutionValues);
            }

            return _returnValue;
        }

        #endregion
    }
}
