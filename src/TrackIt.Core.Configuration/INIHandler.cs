namespace TrackIt.Core.Configuration
{
    using System.IO;

    /// <summary>
    /// Turns the INI file content of a configuration section into a temporary file to edit, and
    /// back.
    /// </summary>
    public static class INIHandler
    {
        /// <summary>
        /// Writes the content to a new temporary file named after the file and returns it.
        /// </summary>
        public static INIWrapper ConvertByteArrayToFile(string fileName, byte[] content)
        {
            string _temporaryFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "_" + fileName);
            File.WriteAllBytes(_temporaryFileName, content ?? new byte[0]);
            return new INIWrapper(_temporaryFileName);
        }

        /// <summary>
        /// Returns the content of the INI file.
        /// </summary>
        public static byte[] ConvertINIFileToByteArray(INIWrapper iniFile)
        {
            return File.ReadAllBytes(iniFile.FileName);
        }
    }
}
