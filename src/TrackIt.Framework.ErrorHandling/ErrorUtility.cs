namespace TrackIt.Framework.ErrorHandling
{
    using System.Diagnostics;

    /// <summary>
    /// Helpers for reporting errors.
    /// </summary>
    public static class ErrorUtility
    {
        /// <summary>
        /// Returns the stack trace of the code that called the method calling this one.
        /// </summary>
        public static string GetCallerStackTrace()
        {
            //--Skip this method and the method that asks for its caller.
            return new StackTrace(2, true).ToString();
        }
    }
}
