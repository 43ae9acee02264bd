namespace TrackIt.Core.Localization
{
    /// <summary>
    /// CLS-Compliant enumeration of the data types managed by a localizer instance.
    /// </summary>
    public enum LocalizerDataType
    {
        /// <summary>
        /// The data type to specify a label as a value to ILocalizer methods.
        /// </summary>
        Label,

        /// <summary>
        /// The data type to specify a help text as a value to ILocalizer methods.
        /// </summary>
        Help,

        /// <summary>
        /// The data type to specify a tooltip as a value to ILocalizer methods.
        /// </summary>
        Tooltip,

        /// <summary>
        /// The data type to specify a mask as a value to ILocalizer methods.
        /// </summary>
        Mask,

        /// <summary>
        /// The data type to specify an accessible name as a value to ILocalizer methods.
        /// </summary>
        AccessibleName,

        /// <summary>
        /// The data type to specify an accessible description as a value to ILocalizer methods.
        /// </summary>
        AccessibleDefaultActionDescription,

    }
}
