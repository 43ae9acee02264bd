namespace TrackIt.Core.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// A string parameter of a configuration section; setting its value changes the section.
    /// </summary>
    public class StringConfigurationParameter
    {
        private IDictionary<string, string> _attributes;

        internal StringConfigurationParameter(IDictionary<string, string> attributes)
        {
            _attributes = attributes;
        }

        /// <summary>
        /// Gets or sets the value of the parameter.
        /// </summary>
        public string Value
        {
            get { return _attributes[ConfigurationSection.ParameterValueAttributeName]; }
            set { _attributes[ConfigurationSection.ParameterValueAttributeName] = value; }
        }
    }
}
