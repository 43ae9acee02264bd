namespace TrackIt.Core.Localization
{
    using System;
    using TrackIt.Core.BOM.Metadata;

    /// <summary>
    /// This is an aggregation of the metadata represented by the native <c>Metadata</c>
    /// data type along with the cached localized strings that are represent the 
    /// metadata in the language that was supplied when this instance was created.
    /// </summary>
    [Serializable()]
    public sealed class LocalizedMetadata
    {

        #region Fields

        /// <summary>
        /// Replaced in place by GetLocalizedMetadataFromDatabase while the localized strings stay
        /// as they were.
        /// </summary>
        private Metadata _metadata;

        /// <summary>
        /// Each localized value starts as String.Empty, so an absent key yields empty rather than
        /// null.
        /// </summary>
        private String _accessibleName = String.Empty;

        private String _accessibleDefaultActionDescription = String.Empty;

        private String _label = String.Empty;

        private String _help = String.Empty;

        private String _tooltip = String.Empty;

        private String _mask = String.Empty;

        #endregion Fields

        #region Properties

        /// <summary>
        /// This property holds the <c>Metadata</c> object instance. A constraint is that this property is not
        /// optional, and must be initialized.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                return _metadata;
            }
            internal set
            {
                // The only assigned value comes from the localizer; GetMetadataObject never passes
                // null.
                _metadata = value;
            }
        }
        /// <summary>
        /// This property holds the localized accessible name. 
        /// </summary>
        public String AccessibleName
        {
            get { return _accessibleName; }
            internal set { _accessibleName = value; }
        }

        /// <summary>
        /// This property holds the localized accessible default action description. 
        /// </summary>
        public String AccessibleDefaultActionDescription
        {
            get { return _accessibleDefaultActionDescription; }
            internal set { _accessibleDefaultActionDescription = value; }
        }

        /// <summary>
        /// This property holds the localized label. 
        /// </summary>
        public String Label
        {
            get { return _label; }
            internal set { _label = value; }
        }

        /// <summary>
        /// This property holds the localized help text. 
        /// </summary>
        public String Help
        {
            get { return _help; }
            internal set { _help = value; }
        }

        /// <summary>
        /// This property holds the localized tooltip. 
        /// </summary>
        public String Tooltip
        {
            get { return _tooltip; }
            internal set { _tooltip = value; }
        }

        /// <summary>
        /// This property holds the localized mask. 
        /// </summary>
        public String Mask
        {
            get { return _mask; }
            internal set { _mask = value; }
        }

        #endregion Properties

    }
}
