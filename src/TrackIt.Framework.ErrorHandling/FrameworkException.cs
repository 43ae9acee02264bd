namespace TrackIt.Framework.ErrorHandling
{
    using System;

    /// <summary>
    /// An error of the framework itself, which callers let pass instead of tolerating it.
    /// </summary>
    public class FrameworkException : Exception
    {
        /// <summary>
        /// Creates a new instance with the supplied message.
        /// </summary>
        public FrameworkException(string message)
            : base(message)
        {
        }
    }
}
