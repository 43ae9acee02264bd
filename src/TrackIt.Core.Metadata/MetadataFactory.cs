namespace TrackIt.Core.Metadata
{
    using TrackIt.Core.Credential;

    /// <summary>
    /// Hands out the metadata service.
    /// </summary>
    public static class MetadataFactory
    {
        /// <summary>
        /// Returns a metadata service for the supplied credentials; null opens it without a user.
        /// </summary>
        public static Metadata GetInstance(SecurityCredentials credentials)
        {
            return new Metadata(credentials);
        }
    }
}
