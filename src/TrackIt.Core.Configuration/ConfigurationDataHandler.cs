namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// The base of the classes that read a component's settings from the configuration and save
    /// the changed ones.
    /// </summary>
    public abstract class ConfigurationDataHandler
    {
        private ConfigurationLocator _componentLocator;
        private ConfigurationSection _componentRootSection;
        private ConfigurationUpdateFlagDictionary _configurationUpdateFlags = new ConfigurationUpdateFlagDictionary();

        /// <summary>
        /// Creates a handler for the named component and reads the component's root section.
        /// </summary>
        /// <param name="componentName">The component's name, or null for a handler of no component.</param>
        protected ConfigurationDataHandler(string componentName)
        {
            if (componentName != null)
            {
                _componentLocator = ConfigurationLocatorFactory.GetSystemConfigurationLocator(componentName);
                using (Configuration _configuration = ConfigurationFactory.GetInstance())
                {
                    _componentRootSection = _configuration.GetRootSection(_componentLocator);
                }
            }
        }

        /// <summary>
        /// Gets the component's root section as read at construction; null for no component.
        /// </summary>
        protected ConfigurationSection ComponentRootSection
        {
            get { return _componentRootSection; }
        }

        /// <summary>
        /// Gets the flags of the parameters that were changed since the last save.
        /// </summary>
        protected ConfigurationUpdateFlagDictionary ConfigurationUpdateFlags
        {
            get { return _configurationUpdateFlags; }
        }

        /// <summary>
        /// Saves the changes: reads the latest component root section, lets the handler write its
        /// changes to it, stores it and clears the update flags.
        /// </summary>
        public void SaveChanges()
        {
            using (Configuration _configuration = ConfigurationFactory.GetInstance())
            {
                ConfigurationSection _latestComponentRootSection = null;
                if (_componentLocator != null)
                {
                    _latestComponentRootSection = _configuration.GetRootSection(_componentLocator);
                }

                SaveChangesCore(_latestComponentRootSection);

                if (_latestComponentRootSection != null)
                {
                    _configuration.SetSection(_componentLocator, _latestComponentRootSection);
                }
            }

            _configurationUpdateFlags.Clear();
        }

        /// <summary>
        /// Writes the handler's changes; called by <see cref="SaveChanges"/>.
        /// </summary>
        /// <param name="latestComponentRootSection">
        /// The latest component root section from the database; null for no component.
        /// </param>
        protected abstract void SaveChangesCore(ConfigurationSection latestComponentRootSection);

        /// <summary>
        /// Returns a handler holding the default values.
        /// </summary>
        public abstract ConfigurationDataHandler GetDefaultValues();
    }
}
