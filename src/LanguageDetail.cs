namespace TrackIt.Core.Localization
{
    using TrackIt.Utility.Common;
 
    #region Class: LanguageDetail

    /// <summary>
    /// This class contains properties describing a language supported
    /// by the Connect2 application.
    /// </summary>
    public class LanguageDetail
    {
        #region Fields
        /// <summary>
        /// The English name from the supported-languages section name; this is what
        /// GetDetailByLanguageName matches and what is saved as the system and technician
        /// preference.
        /// </summary>
        private string _name;

        /// <summary>
        /// Display name of the language in its own language, read from the localizedName attribute.
        /// </summary>
        private string _localizedName;

        /// <summary>
        /// Culture name passed to CultureInfo.CreateSpecificCulture when a localizer is built, and
        /// the key of the localizer dictionary.
        /// </summary>
        private string _cultureName;
        
        /// <summary>
        /// Numeric identifier written as the LANGID value of the International section of the
        /// configuration file when the system language is saved.
        /// </summary>
        private int _translatId;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="Name"/> property.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="LocalizedName"/> property.
        /// </summary>
        public string LocalizedName
        {
            get { return _localizedName; }
            set { _localizedName = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="CultureName"/> property.
        /// </summary>
        public string CultureName
        {
            get { return _cultureName; }
            set { _cultureName = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="TranslatId"/> property.
        /// </summary>
        public int TranslatId
        {
            get { return _translatId; }
            set { _translatId = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor to hide the default constructor with public access.
        /// </summary>
        internal LanguageDetail()
        {
            //Default constructor here for hiding
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="localizedName"></param>
        /// <param name="cultureName"></param>
        /// <param name="translatId"></param>
        internal LanguageDetail(string name, string localizedName, string cultureName, int translatId)
        {
            // Assigns through the properties, which hold no checks, so null values are kept as
            // given.
            Name = name;
            LocalizedName = localizedName;
            CultureName = cultureName;
            TranslatId = translatId;
        }

        #endregion
    }
    #endregion
}
