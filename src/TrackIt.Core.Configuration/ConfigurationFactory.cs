namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Hands out the configuration store.
    /// </summary>
    public static class ConfigurationFactory
    {
        /// <summary>
        /// Returns the configuration store.
        /// </summary>
        public static Configuration GetInstance()
        {
            return new Configuration();
        }
    }
}
