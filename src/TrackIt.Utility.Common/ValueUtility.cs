namespace TrackIt.Utility.Common
{
    using System;

    /// <summary>
    /// Tests and assertions on the values that callers pass in.
    /// </summary>
    public static class ValueUtility
    {
        /// <summary>
        /// Returns true when the value is null or empty.
        /// </summary>
        public static bool IsEmptyOrNullString(string value)
        {
            return String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns true when the value holds at least one character.
        /// </summary>
        public static bool IsNotEmptyOrNullString(string value)
        {
            return !String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Throws when the named string value is null or empty.
        /// </summary>
        public static void AssertNotEmptyOrNullString(string name, string value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            if (value.Length == 0)
                throw new ArgumentException("The value must not be empty.", name);
        }

        /// <summary>
        /// Throws when the named object is null.
        /// </summary>
        public static void AssertNotNullObject(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }
    }
}
