namespace TrackIt.Core.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// The subsections of a configuration section by name, in the order they are stored.
    /// </summary>
    public class ConfigurationSectionsDictionary : Dictionary<string, ConfigurationSection>
    {
    }
}
