namespace TrackIt.Core.Localization
{
    using System;
    using TrackIt.Core.Configuration;
    using TrackIt.Utility.Common;
    using TrackIt.Utility.Common.Logging;
    using TrackIt.Framework.Component;
    using TrackIt.Framework.ErrorHandling;

    /// <summary>
    /// A class that holds the current system language configuration options.
    /// </summary>
    public class SystemLanguageConfiguration : ConfigurationDataHandler
    {
        #region Fields

        private static readonly String SupportedLanguagesPath = "SupportedLanguages";
        private static readonly String LanguageDetailsKeyName = "languageDetails";
        private static readonly String TranslateIdAttributeName = "translatId";
        private static readonly String CultureAttributeName = "culture";
        private static readonly String LocalizedNameAttributeName = "localizedName";
        private static readonly String DefaultLanguageParamName = "defaultLanguage";
        /// <summary>
        /// Fallback language name used only when the SupportedLanguages section is missing.
        /// </summary>
        private static readonly string LanguageNameDefault = "English";

        private static readonly string DefaultLanguageSectionName = "International";
        private static readonly string LanguageID = "LANGID";
        private static readonly string DefaultLanguageConfigLocatorName = "TrackItConfig";
        /// <summary>
        /// The system language is also written into this INI-format file held in configuration, as
        /// a numeric LANGID.
        /// </summary>
        private static readonly string DefaultLanguageConfigFileName = "Trackit.cfg";

        /// <summary>
        /// Shared by all instances and loaded once per process; later configuration changes to the
        /// supported list are not picked up until restart.
        /// </summary>
        private static LanguageDetailCollection _supportedLanguages;
        /// <summary>
        /// Guards the one-time load of the shared supported-language list.
        /// </summary>
        private static object SupportedLanguagesLoadLock = new object();
        /// <summary>
        /// Per-instance; unlike the supported list, this is re-read from configuration on each
        /// construction.
        /// </summary>
        private LanguageDetail _currentlyConfiguredLanguage;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets <see cref="SupportedLanguages"/>.
        /// </summary>
        /// <remarks>
        /// Supported languages are identified in the localization configuration.
        /// </remarks>
        public LanguageDetailCollection SupportedLanguages
        {
            // Never null after construction; empty when the SupportedLanguages section or its
            // subsections are absent.
            get
            {
                return _supportedLanguages;
            }
        }

        /// <summary>
        /// Gets and sets the currently configured language in the system.
        /// </summary>
        /// <remarks>
        /// It can be updated to a different value in the <see cref="SupportedLanguages"/> collection.
        /// </remarks>
        public LanguageDetail SystemLanguage
        {
            get { return _currentlyConfiguredLanguage; }
            set
            {
                // No check that the value belongs to SupportedLanguages; saving a null value
                // throws in SaveChangesCore.
                _currentlyConfiguredLanguage = value;
                //--Set the update flag for the parameter.
                ConfigurationUpdateFlags[DefaultLanguageParamName] = true;
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <c>SystemLanguageConfiguration</c> class.
        /// </summary>
        public SystemLanguageConfiguration()
            : base(typeof(Localization).Namespace)
        {
            // Runs in the constructor, so a malformed translatId in configuration makes every
            // construction throw.
            LoadLanguageConfiguration();
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads the supported languages and the configured system language.
        /// </summary>
        private void LoadLanguageConfiguration()
        {
            // Double-checked locking: the outer test skips the lock once loaded, the inner test
            // stops a second thread that waited on the lock from loading again.
            if (_supportedLanguages == null)
            {
                lock (SupportedLanguagesLoadLock) //Lock, the static dictionaries.
                {
                    if (_supportedLanguages == null)
                    {
                        //We use this guard for efficiency.
                        // The collection is filled first and assigned only when complete, so no
                        // thread sees a partly filled list, and a failed load is tried again.
                        LanguageDetailCollection _languages = new LanguageDetailCollection();

                        ConfigurationSection _supportedLanguagesSection = ComponentRootSection.GetSubsection(SupportedLanguagesPath);
                        if (_supportedLanguagesSection != null)
                        {
                            ConfigurationSectionsDictionary _languageDetailSections = _supportedLanguagesSection.GetSubsections();
                            if (_languageDetailSections != null)
                            {
                                foreach (ConfigurationSection _languageDetailSection in _languageDetailSections.Values)
                                {
                                    // Each subsection's name becomes the language Name; its
                                    // attributes come from the languageDetails key.
                                    string _translatId = _languageDetailSection.GetAttributeValue(LanguageDetailsKeyName, TranslateIdAttributeName);
                                    string _cultureName = _languageDetailSection.GetAttributeValue(LanguageDetailsKeyName, CultureAttributeName);
                                    string _localizedName = _languageDetailSection.GetAttributeValue(LanguageDetailsKeyName, LocalizedNameAttributeName);

                                    // Int32.Parse throws on a missing or non-numeric translatId,
                                    // which aborts the load and leaves the shared list unset.
                                    LanguageDetail _languageDetail = new LanguageDetail(_languageDetailSection.Name,
                                                                                        _localizedName,
                                                                                        _cultureName,
                                                                                        Int32.Parse(_translatId));
                                    _languages.Add(_languageDetail);
                                }
                            }
                        }
                        _supportedLanguages = _languages;
                    }
                }
            }

            // Null when the configured default name matches no supported language; the
            // Localization static constructor then fails reading CultureName.
            _currentlyConfiguredLanguage = _supportedLanguages.GetDetailByLanguageName(GetDefaultLanguageName());
        }

        /// <summary>
        /// Determines whether the translatId input is supported by the system
        /// </summary>
        /// <param name="translatId">the input to check</param>
        /// <returns>True- supported. False- Not supported.</returns>
        public bool IsTranslatIdSupported(int translatId)
        {
            // Linear search over the shared list; false when no languages are configured.
            foreach (LanguageDetail _detail in _supportedLanguages)
            {
                if (_detail.TranslatId == translatId)
                    return true;
            }

            return false;
        }

        private string GetDefaultLanguageName()
        {
            // English applies only when the section is missing; if the section exists, its
            // parameter value is used as returned.
            string _defaultLanguageName = LanguageNameDefault;
            ConfigurationSection _supportedLanguagesSection = ComponentRootSection.GetSubsection(SupportedLanguagesPath);
            if (_supportedLanguagesSection != null)
            {
                _defaultLanguageName = _supportedLanguagesSection.GetStringParameterValue(DefaultLanguageParamName);
            }

            return _defaultLanguageName;
        }

        /// <summary>
        /// Implements the saving functionality for the <c>SystemLanguageConfiguration</c> specifically.
        /// </summary>
        /// <param name="latestComponentRootSection">
        /// The latest component root section from the database.
        /// </param>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // The default language name is written to the section passed in by the base class; the
            // caller is left to store it.
            ConfigurationSection _supportedLanguagesSection = latestComponentRootSection.GetSubsection(SupportedLanguagesPath);
            if (_supportedLanguagesSection != null)
            {
                StringConfigurationParameter _defaultLanguageParam = _supportedLanguagesSection.GetStringParameter(DefaultLanguageParamName);
                // Throws if SystemLanguage is null, and also if the section lacks the
                // defaultLanguage parameter.
                _defaultLanguageParam.Value = this._currentlyConfiguredLanguage.Name;
            }

            //--update it to the configuration.
            using (Configuration _configuration = ConfigurationFactory.GetInstance())
            {
                // The same language is also written as its translatId into the INI content of the
                // system configuration, so both stores stay in step.
                ConfigurationLocator _configurationLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator(DefaultLanguageConfigLocatorName);
                ConfigurationSection _parentSection = _configuration.GetRootSection(_configurationLocator);
                if (_parentSection != null)
                {
                    // The byte content is turned into a temporary INI file, edited, and read back
                    // into bytes before the section is stored.
                    INIWrapper _iniFile = INIHandler.ConvertByteArrayToFile(DefaultLanguageConfigFileName, _parentSection.ConfigurationData.Content);
                    try
                    {
                        _iniFile.WriteINIValue(DefaultLanguageSectionName, LanguageID, _currentlyConfiguredLanguage.TranslatId.ToString());

                        //--update it to the configuration.
                        _parentSection.ConfigurationData.Content = INIHandler.ConvertINIFileToByteArray(_iniFile);

                        _configuration.SetSection(_configurationLocator, _parentSection);
                    }
                    finally
                    {
                        //Delete the temporary File, also when an exception was thrown.
                        _iniFile.DeleteTemporaryINIFile();
                    }
                }
            }

        }

        public override ConfigurationDataHandler GetDefaultValues()
        {
            // Defaults are not available for this handler; callers must not rely on
            // GetDefaultValues.
            throw new NotSupportedException("The method or operation is not implemented for this type.");
        }

        #endregion Methods
    }
}
