namespace TrackIt.Core.BOM.Metadata
{
    using System;

    /// <summary>
    /// A row of the metadata table: the resource keys of the texts of one user interface field.
    /// </summary>
    [Serializable()]
    public class Metadata
    {
        /// <summary>
        /// Gets or sets the metadata ID.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the label.
        /// </summary>
        public string LabelKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the help text.
        /// </summary>
        public string HelpKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the tooltip.
        /// </summary>
        public string TooltipKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the mask.
        /// </summary>
        public string MaskKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the accessible name.
        /// </summary>
        public string AccessibleNameKey { get; set; }

        /// <summary>
        /// Gets or sets the resource key of the accessible default action description.
        /// </summary>
        public string AccessibleDefaultActionDescriptionKey { get; set; }

        /// <summary>
        /// Gets or sets the default value of the field.
        /// </summary>
        public string DefaultValue { get; set; }
    }
}
