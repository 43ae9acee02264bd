namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Creates the locators of the root sections.
    /// </summary>
    public static class ConfigurationLocatorFactory
    {
        /// <summary>
        /// Returns the locator of the named system section, such as a component's root section.
        /// </summary>
        public static ConfigurationLocator GetSystemConfigurationLocator(string name)
        {
            return new ConfigurationLocator("System/" + name);
        }

        /// <summary>
        /// Returns the locator of the preferences section of the technician with the login name.
        /// </summary>
        public static ConfigurationLocator GetTechnicianPreferencesLocator(string loginName)
        {
            return new ConfigurationLocator("TechnicianPreferences/" + loginName);
        }
    }
}
