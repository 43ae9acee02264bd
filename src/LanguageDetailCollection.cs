namespace TrackIt.Core.Localization
{
    using System.Collections.Generic;
    using TrackIt.Utility.Common;

    /// <summary>
    /// A list of the <see cref="LanguageDetail"/> entries supported by the system.
    /// </summary>
    public class LanguageDetailCollection : List<LanguageDetail>
    {
        #region constructors
        /// <summary>
        /// Default constructor to hide the default constructor with public access.
        /// </summary>
        internal LanguageDetailCollection()
        {
            //Default constructor here for hiding
        }
        #endregion

        /// <summary>
        /// Return the <see cref="LanguageDetail"/> for a given culture name.
        /// </summary>
        /// <param name="cultureName"></param>
        /// <returns></returns>
        public LanguageDetail GetDetailByCultureName(string cultureName)
        {
            //--Check the parameter.
            if (ValueUtility.IsEmptyOrNullString(cultureName))
                return null;

            // Matching is ordinal and case-sensitive, so "en-US" does not match "en-us"; the first
            // match wins if two entries share a culture name.
            foreach (LanguageDetail _languageDetail in this)
                if (_languageDetail.CultureName.Equals(cultureName))
                    return _languageDetail;

            //We did not find a language detail for the language provided.
            return null;
        }

        /// <summary>
        /// Return the <see cref="LanguageDetail"/> for a given language name.
        /// </summary>
        /// <param name="languageName"></param>
        /// <returns></returns>
        public LanguageDetail GetDetailByLanguageName(string languageName)
        {
            //--Check the parameter.
            if (ValueUtility.IsEmptyOrNullString(languageName))
                return null;

            // An entry with a null Name throws here rather than being skipped; matching is
            // case-sensitive and the first match wins.
            foreach (LanguageDetail _languageDetail in this)
                if (_languageDetail.Name.Equals(languageName))
                    return _languageDetail;

            //We did not find a language detail for the language provided.
            return null;
        }
    }
}
