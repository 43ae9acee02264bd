namespace TrackIt.Core.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// An INI file on disk, whose values are written in place.
    /// </summary>
    public class INIWrapper
    {
        private string _fileName;

        internal INIWrapper(string fileName)
        {
            _fileName = fileName;
        }

        internal string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Sets the value of the key in the section of the file, adding the key, and the section,
        /// where they are missing. Names match without regard to case; other lines stay as they are.
        /// </summary>
        public void WriteINIValue(string section, string key, string value)
        {
            //--Latin-1 maps every byte to one character, so the other lines are written back unchanged.
            string _text = File.ReadAllText(_fileName, Encoding.Latin1);
            string _newLine = _text.Contains("\r\n") ? "\r\n" : "\n";
            List<string> _lines = new List<string>(_text.Split(new string[] { _newLine }, StringSplitOptions.None));
            if (_lines[_lines.Count - 1].Length == 0)
                _lines.RemoveAt(_lines.Count - 1);

            string _entry = key + "=" + value;
            int _sectionLine = _lines.FindIndex(line => line.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (_sectionLine < 0)
            {
                _lines.Add("[" + section + "]");
                _lines.Add(_entry);
            }
            else
            {
                //--Look for the key up to the next section; a new key goes after the last line of this section.
                int _keyLine = -1;
                int _insertAt = _sectionLine + 1;
                for (int _index = _sectionLine + 1; _keyLine < 0 && _index < _lines.Count && !_lines[_index].TrimStart().StartsWith("["); _index++)
                {
                    int _equals = _lines[_index].IndexOf('=');
                    if (_equals > 0 && _lines[_index].Substring(0, _equals).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                        _keyLine = _index;
                    else if (_lines[_index].Trim().Length > 0)
                        _insertAt = _index + 1;
                }

                if (_keyLine >= 0)
                    _lines[_keyLine] = _entry;
                else
                    _lines.Insert(_insertAt, _entry);
            }

            File.WriteAllText(_fileName, String.Join(_newLine, _lines) + _newLine, Encoding.Latin1);
        }

        /// <summary>
        /// Deletes the temporary file.
        /// </summary>
        public void DeleteTemporaryINIFile()
        {
            File.Delete(_fileName);
        }
    }
}
