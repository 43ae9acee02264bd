#region Namespaces

using TrackIt.Utility.Common;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Core.Configuration;

#endregion

namespace TrackIt.Core.Localization
{
    /// <summary>
    /// This class creates objects of Localization classes which represents
    /// the localization configuration 
    /// </summary>
    public class LocalizationConfigurationManager
    {
        /// <summary>
        /// Gets the current system language configuration
        /// </summary>
        public SystemLanguageConfiguration SystemLanguageConfiguration
        {
            get
            {
                // Each read builds a new instance, which reloads the configured system language
                // from configuration; changes made to one instance are not seen through a later
                // read unless saved first.
                return new SystemLanguageConfiguration();
            }
        }


        /// <summary>
        /// Gets the technician language configuration for the provided technician
        /// </summary>
        /// <param name="technicianLoginName">The login name of the technician whose language configuration must be retrieved</param>
        /// <returns>
        /// An object of type TechnicianLanguageConfiguration representing the configuration of the technician corresponding to the supplied login name
        /// </returns>
        public TechnicianLanguageConfiguration GetTechnicianLanguageConfiguration(string technicianLoginName)
        {
            // A new instance per call, read from the technician's saved preferences at
            // construction time.
            return new TechnicianLanguageConfiguration(technicianLoginName);
        }
    }
}
