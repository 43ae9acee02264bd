namespace TrackIt.Utility.Common.Logging
{
    using System;

    /// <summary>
    /// Writes the component's warnings to standard error.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Gets whether warnings are written.
        /// </summary>
        public static bool IsWarnLoggingEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Writes a formatted warning.
        /// </summary>
        public static void Warn(string format, params object[] args)
        {
            Console.Error.WriteLine("WARN " + String.Format(format, args));
        }

        /// <summary>
        /// Writes a formatted warning followed by the exception that caused it.
        /// </summary>
        public static void Warn(Exception ex, string format, params object[] args)
        {
            Console.Error.WriteLine("WARN " + String.Format(format, args) + Environment.NewLine + ex);
        }
    }
}
