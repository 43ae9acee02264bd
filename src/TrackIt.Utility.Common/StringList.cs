namespace TrackIt.Utility.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// A list of strings.
    /// </summary>
    public class StringList : List<string>
    {
        /// <summary>
        /// Creates a list holding the supplied strings in their order.
        /// </summary>
        public StringList(string[] values)
            : base(values)
        {
        }
    }
}
