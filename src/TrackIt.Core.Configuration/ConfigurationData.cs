namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// The file content held by a configuration section.
    /// </summary>
    public class ConfigurationData
    {
        /// <summary>
        /// Gets or sets the content; null when the section holds none.
        /// </summary>
        public byte[] Content { get; set; }
    }
}
