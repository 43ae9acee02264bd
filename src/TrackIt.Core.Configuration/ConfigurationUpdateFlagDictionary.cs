namespace TrackIt.Core.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// The update flags of a configuration handler by parameter name; a name never set reads false.
    /// </summary>
    public class ConfigurationUpdateFlagDictionary
    {
        private Dictionary<string, bool> _flags = new Dictionary<string, bool>();

        /// <summary>
        /// Gets or sets whether the named parameter was changed.
        /// </summary>
        public bool this[string parameterName]
        {
            get
            {
                bool _flag;
                return _flags.TryGetValue(parameterName, out _flag) && _flag;
            }
            set { _flags[parameterName] = value; }
        }

        internal void Clear()
        {
            _flags.Clear();
        }
    }
}
