namespace TrackIt.Core.BOM
{
    using System;

    /// <summary>
    /// A text for the user: either a plain text, or the label of a metadata entry used as a
    /// format string for the substitution values.
    /// </summary>
    [Serializable()]
    public class LocalizedString
    {
        private string _text;
        private int? _uiFieldId;
        private object[] _substitutionValues;

        /// <summary>
        /// Creates a plain text.
        /// </summary>
        public LocalizedString(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Creates a text defined by the label of the supplied metadata ID, filled with the
        /// substitution values.
        /// </summary>
        public LocalizedString(int uiFieldId, params object[] substitutionValues)
        {
            _uiFieldId = uiFieldId;
            _substitutionValues = substitutionValues;
        }

        /// <summary>
        /// Gets the plain text.
        /// </summary>
        public string Text
        {
            get { return _text; }
        }

        /// <summary>
        /// Gets whether the text is defined by a metadata label.
        /// </summary>
        public bool IsMetadataDefined
        {
            get { return _uiFieldId.HasValue; }
        }

        /// <summary>
        /// Gets the metadata ID whose label defines the text.
        /// </summary>
        public int? UIFieldId
        {
            get { return _uiFieldId; }
        }

        /// <summary>
        /// Gets the values that fill the label's format string.
        /// </summary>
        public object[] SubstitutionValues
        {
            get { return _substitutionValues; }
        }
    }
}
