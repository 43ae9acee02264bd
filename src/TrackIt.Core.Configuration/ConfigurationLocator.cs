namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Locates a root section in the configuration store.
    /// </summary>
    public class ConfigurationLocator
    {
        private string _path;

        internal ConfigurationLocator(string path)
        {
            _path = path;
        }

        /// <summary>
        /// The path under which the root section is stored.
        /// </summary>
        internal string Path
        {
            get { return _path; }
        }
    }
}
