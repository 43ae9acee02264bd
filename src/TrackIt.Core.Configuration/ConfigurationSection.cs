namespace TrackIt.Core.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// A section of the configuration: named keys with attributes, subsections, and the file
    /// content it may hold. A parameter is a key whose "value" attribute holds its value.
    /// </summary>
    public class ConfigurationSection
    {
        internal const string ParameterValueAttributeName = "value";
        private const string SectionElementName = "section";
        private const string KeyElementName = "key";
        private const string NameAttributeName = "name";

        private string _name;
        private ConfigurationData _configurationData;
        private Dictionary<string, Dictionary<string, string>> _keys = new Dictionary<string, Dictionary<string, string>>();
        private ConfigurationSectionsDictionary _subsections = new ConfigurationSectionsDictionary();

        /// <summary>
        /// Creates an empty section.
        /// </summary>
        /// <param name="path">The path of the section; its last part is the section's name.</param>
        /// <param name="pathSeparator">The separator of the parts of the path.</param>
        /// <param name="configurationData">The file content of the section, or null.</param>
        public ConfigurationSection(string path, string pathSeparator, ConfigurationData configurationData)
        {
            int _separatorIndex = path.LastIndexOf(pathSeparator, StringComparison.Ordinal);
            _name = _separatorIndex < 0 ? path : path.Substring(_separatorIndex + pathSeparator.Length);
            _configurationData = configurationData;
        }

        /// <summary>
        /// Gets the name of the section.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the file content of the section.
        /// </summary>
        public ConfigurationData ConfigurationData
        {
            get { return _configurationData; }
        }

        /// <summary>
        /// Returns the named subsection, or null when there is none.
        /// </summary>
        public ConfigurationSection GetSubsection(string name)
        {
            ConfigurationSection _subsection;
            _subsections.TryGetValue(name, out _subsection);
            return _subsection;
        }

        /// <summary>
        /// Returns the subsections.
        /// </summary>
        public ConfigurationSectionsDictionary GetSubsections()
        {
            return _subsections;
        }

        /// <summary>
        /// Returns the value of an attribute of the named key, or null when there is none.
        /// </summary>
        public string GetAttributeValue(string keyName, string attributeName)
        {
            Dictionary<string, string> _attributes;
            string _value = null;
            if (_keys.TryGetValue(keyName, out _attributes))
            {
                _attributes.TryGetValue(attributeName, out _value);
            }
            return _value;
        }

        /// <summary>
        /// Returns the value of the named parameter, or null when there is none.
        /// </summary>
        public string GetStringParameterValue(string name)
        {
            return GetAttributeValue(name, ParameterValueAttributeName);
        }

        /// <summary>
        /// Returns the named parameter, or null when there is none.
        /// </summary>
        public StringConfigurationParameter GetStringParameter(string name)
        {
            Dictionary<string, string> _attributes;
            return _keys.TryGetValue(name, out _attributes) ? new StringConfigurationParameter(_attributes) : null;
        }

        /// <summary>
        /// Sets the value of the named parameter, adding the parameter when there is none.
        /// </summary>
        public void SetParameterValue(string name, string value)
        {
            Dictionary<string, string> _attributes;
            if (!_keys.TryGetValue(name, out _attributes))
            {
                _attributes = new Dictionary<string, string>();
                _keys.Add(name, _attributes);
            }
            _attributes[ParameterValueAttributeName] = value;
        }

        /// <summary>
        /// Reads a section and its subsections from their stored form.
        /// </summary>
        internal static ConfigurationSection FromXml(XElement element, ConfigurationData configurationData)
        {
            ConfigurationSection _section = new ConfigurationSection((string)element.Attribute(NameAttributeName), "/", configurationData);
            foreach (XElement _keyElement in element.Elements(KeyElementName))
            {
                Dictionary<string, string> _attributes = new Dictionary<string, string>();
                foreach (XAttribute _attribute in _keyElement.Attributes())
                {
                    if (_attribute.Name != NameAttributeName)
                        _attributes.Add(_attribute.Name.LocalName, _attribute.Value);
                }
                _section._keys.Add((string)_keyElement.Attribute(NameAttributeName), _attributes);
            }
            foreach (XElement _sectionElement in element.Elements(SectionElementName))
            {
                ConfigurationSection _subsection = FromXml(_sectionElement, null);
                _section._subsections.Add(_subsection.Name, _subsection);
            }
            return _section;
        }

        /// <summary>
        /// Writes the section and its subsections in their stored form.
        /// </summary>
        internal XElement ToXml()
        {
            XElement _element = new XElement(SectionElementName, new XAttribute(NameAttributeName, _name));
            foreach (KeyValuePair<string, Dictionary<string, string>> _key in _keys)
            {
                XElement _keyElement = new XElement(KeyElementName, new XAttribute(NameAttributeName, _key.Key));
                foreach (KeyValuePair<string, string> _attribute in _key.Value)
                {
                    _keyElement.SetAttributeValue(_attribute.Key, _attribute.Value);
                }
                _element.Add(_keyElement);
            }
            foreach (ConfigurationSection _subsection in _subsections.Values)
            {
                _element.Add(_subsection.ToXml());
            }
            return _element;
        }
    }
}
