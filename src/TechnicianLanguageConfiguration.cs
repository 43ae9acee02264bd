namespace TrackIt.Core.Localization
{
    using System;
    using TrackIt.Core.Configuration;
    using TrackIt.Utility.Common.Logging;

    /// <summary>
    /// This configuration handler handles the management of language preference for the technicians. 
    /// It provides an interface to the technician preferences for language configuration.
    /// </summary>
    public class TechnicianLanguageConfiguration : ConfigurationDataHandler
    {
        #region Fields

        /// <summary>
        /// Parameter name under the technician preferences section that holds the preferred
        /// language Name.
        /// </summary>
        private const String LanguagePreferenceParameterName = "languagePreference";

        #endregion Fields

        #region Properties

        private ConfigurationLocator _locator;
        private String _userName;
        private LanguageDetail _languagePreference;

        /// <summary>
        /// Gets or sets the <see cref="LanguagePreference"/> property.
        /// </summary>
        public LanguageDetail LanguagePreference
        {
            // Never null after construction unless the system language itself is null.
            get { return _languagePreference; }
            set
            {
                // Null falls back to the system language and still marks the value for saving.
                if (value == null)
                {
                    //--Either a bogus value was used or the static collection is empty (no languages configured).
                    //  Use the system default language.
                    _languagePreference = Localization.ConfigurationManager.SystemLanguageConfiguration.SystemLanguage;
                    Log.Warn("Setting user language preference to the System Default because setting value is invalid.");
                }
                else
                {
                    // Compares by CultureName, so assigning an equal language leaves the update
                    // flag untouched and saves nothing.
                    if (_languagePreference != null && _languagePreference.CultureName.Equals(value.CultureName))
                    {
                        //--No change in the setting, and no need to set out update flag, change the setting.
                        return;
                    }

                    _languagePreference = value;
                }

                //--Set the update flag for the parameter.
                ConfigurationUpdateFlags[LanguagePreferenceParameterName] = true;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="TechnicianLanguageConfiguration"/> class.
        /// </summary>
        /// <param name="technicianLoginName"></param>
        /// <remarks>
        /// This constructor is only called from <see cref="LocalizationConfigurationManager"/>. 
        /// </remarks>
        internal TechnicianLanguageConfiguration(String technicianLoginName)
            : base(null)
        {
            // The login name also forms the path of a new preferences section when none exists
            // yet.
            _userName = technicianLoginName;
            _locator = ConfigurationLocatorFactory.GetTechnicianPreferencesLocator(technicianLoginName);
            // Reads the saved preference; any failure falls back to the system language through
            // the LanguagePreference setter.
            InitializeWithSavedValues();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initializes the <c>TechnicianLanguageConfiguration</c> instance with the saved values
        /// from the technician preferences in the system.
        /// </summary>
        protected void InitializeWithSavedValues()
        {
            // Any exception while reading, including a missing root section, lands in the catch,
            // which flags the fallback for saving.
            try
            {
                using (Configuration _configuration = ConfigurationFactory.GetInstance())
                {
                    ConfigurationSection _rootSection = _configuration.GetRootSection(_locator);
                    String _languageName = _rootSection.GetStringParameterValue(LanguagePreferenceParameterName);

                    // The saved value is a language Name, not a culture name.
                    _languagePreference = Localization.ConfigurationManager.SystemLanguageConfiguration.SupportedLanguages.GetDetailByLanguageName(_languageName);
                    // An unknown saved name falls back here without setting the update flag,
                    // unlike the catch path below.
                    if (_languagePreference == null)
                    {
                        //--Should not happen, but if it does, we can fall back to the system default.
                        _languagePreference = Localization.ConfigurationManager.SystemLanguageConfiguration.SystemLanguage;
                        Log.Warn("Setting user language preference to the System default because setting value is invalid.");
                    }
                }
            }
            catch (Exception)
            {
                //--If the saved preference cannot be read, then just use the default language.
                LanguagePreference = null;
            }
        }

        /// <summary>
        /// Initialize the member variables of the object with the default configuration 
        /// parameter values.
        /// </summary>
        protected void InitializeWithDefaultValues()
        {
            // There are no separate defaults; the saved values are reloaded.
            InitializeWithSavedValues();
        }

        /// <summary>
        /// Implements the saving functionality for the <c>TechnicianLanguageConfiguration</c> specifically.
        /// </summary>
        /// <param name="latestComponentRootSection">
        /// The latest component root section from the database.
        /// </param>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // The section passed in is ignored and replaced by a fresh read for this technician's
            // locator.
            using (Configuration _configuration = ConfigurationFactory.GetInstance())
            {
                latestComponentRootSection = _configuration.GetRootSection(_locator);
                if (latestComponentRootSection == null)
                {
                    // Creates the technician's preferences section when the technician has never
                    // saved one.
                    latestComponentRootSection = new ConfigurationSection("TechnicianPreferences/" + _userName, "/", null);
                }

                // The section is stored even when the flag is unset, which writes back an
                // unchanged or newly created section.
                if (this.ConfigurationUpdateFlags[LanguagePreferenceParameterName])
                {
                    latestComponentRootSection.SetParameterValue(LanguagePreferenceParameterName, LanguagePreference.Name);
                }

                _configuration.SetSection(_locator, latestComponentRootSection);
            }
        }

        /// <summary>
        /// Defaults are not available for this handler.
        /// </summary>
        public override ConfigurationDataHandler GetDefaultValues()
        {
            throw new NotSupportedException("The method or operation is not implemented for this type.");
        }

        #endregion Methods
    }
}
