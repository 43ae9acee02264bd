namespace TrackIt.Core.Localization
{
    using System.Globalization;
    using TrackIt.Core.BOM.Metadata;
    using TrackIt.Core.Credential;
    using TrackIt.Core.DataAccess;

    /// <summary>
    /// 
    /// This interface defines the member that must be available on all
    /// the objects that satisfy the Localizer service in the system.
    ///
    /// These service providers provide a facade on the TrackIt resource model
    /// and our application metadata, which is our mechanism for representing
    /// the text values used within our user interfaces.
    /// 
    /// The interface is well-defined to ensure that any service provider 
    /// that satisfy this service provides a common level of access. 
    /// 
    /// </summary>
    public interface ILocalizer
    {
        /// <summary>
        /// Reinitializes the dictionary part of the localizer service for reuse after updating the reource store it is
        /// reclaiming resources from.
        /// </summary>
        void Reinitialize();

        /// <summary>
        /// Returns a <c>LocalizedMetadata</c> instance for the specified metadata.
        /// </summary>
        /// <param name="metadataId">
        /// The identifier for the metadata object that localized data for is to be retrieved.
        /// </param>
        /// <returns>
        /// A <c>LocalizedMetadata</c> instance.
        /// </returns>
        /// <remarks>
        /// Localized metadata values are cached after loads. There is no mechanism to automatically flush the cache, but
        /// a cached entry is cleared by the <c>Persist(DBSession,LocalizedMetadata)</c> method (which also performs
        /// the storage function).
        /// </remarks>
        LocalizedMetadata GetLocalizedMetadata(int metadataId);

        /// <summary>
        /// Returns a <c>LocalizedMetadata</c> instance for the specified metadata from the database.
        /// </summary>
        /// <param name="credentials">The credentials of the user to open the database session with. Use
        /// this method only if no instance of a <c>DBSession</c> is available.
        /// </param>
        /// <param name="metadataId">The identifier for the metadata object that is to be retrieved.</param>
        /// <returns>A <c>LocalizedMetadata</c> instance from the database.</returns>
        /// <remarks>
        /// Localized metadata values are cached after loads. There is no mechanism to automatically flush the cache, but
        /// a cached entry is cleared by the <c>Persist(DBSession,LocalizedMetadata)</c> method (which also performs
        /// the storage function).
        /// </remarks>
        LocalizedMetadata GetLocalizedMetadataFromDatabase(SecurityCredentials credentials, int metadataId);

        /// <summary>
        /// Determines whether the supplied metadata ID is valid.
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        bool IsValidMetadataId(int metadataId);

        /// <summary>
        /// Determines whether the supplied metadataId has a default value defined in Metadata table
        /// </summary>
        /// <param name="metadataId"></param>
        /// <param name="metadata">out parameter</param>
        /// <returns>true = Default value defined, out metadata is LocalizedMetadata that saves the value.
        /// false = No defined default value, out metadata is null.</returns>
        bool HasDefaultValue(int metadataId, out LocalizedMetadata metadata);

        #region Properties

        /// <summary>
        /// Gets a CultureInfo object describing the culture this provider service is
        /// serving resources for.
        /// </summary>
        CultureInfo CultureInfo
        {
            // The culture fixed when the localizer was created.
            get;
        }

        /// <summary>
        /// This property return the resource version number for this localizer.
        /// </summary>
        /// <remarks>
        /// After saving the version at the time of a call to 
        /// <c>Localization.GetLocalizer</c> method, the resources managed by this
        /// localizer can be periodically checked for recency, with an eye to <c>Reinitialize()</c> method
        /// usage.
        /// </remarks>
        int Version
        {
            // Compare with a remembered value to decide whether to call Reinitialize.
            get;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the <c>PathFilter</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <remarks>
        /// This method call replaces any $ characters with | pipes when getting the 
        /// Label type localized value for a specified metadata ID.
        /// </remarks>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>PathPart</c> type is to be returned.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        string GetPathFilterLocalized(int metadataId);

        /// <summary>
        /// Returns the <c>PathFilter</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <remarks>
        /// If the value cannot be located in the metadata table, then the default value returned is
        /// decorated with an asterisk to indicate the value for this item was used from the default.
        /// This method will replace any $ characters with | pipes.
        /// </remarks>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>PathPart</c> type is to be returned.
        /// </param>
        /// <param name="defaultValue">
        /// Default value to decorate with an asterisk if the localized string for <c>PathPart</c>
        /// value cannot be found.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        string GetPathFilterLocalized(int metadataId, string defaultValue);

        /// <summary>
        /// Returns the <c>Label</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>Label</c> type is to be returned.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        string GetLabelLocalized(int metadataId);

        /// <summary>
        /// Returns the <c>Label</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <remarks>
        /// If the value cannot be located in the metadata table, then the default value returned is
        /// decorated with an asterisk to indicate the value for this item was used from the default.
        /// </remarks>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>Label</c> type is to be returned.
        /// </param>
        /// <param name="defaultValue">
        /// Default value to decorate with an asterisk if the localized string for <c>Label</c>
        /// value cannot be found.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        string GetLabelLocalized(int metadataId, string defaultValue);

        /// <summary>
        /// Returns the <c>LocalizerDataType</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <param name="metadataId">The identifier for the metadata object whose localized value for the
        /// <c>LocalizerDataType</c> type is to be returned.
        /// </param>
        /// <param name="dataType">
        /// A data type indicating which value should be returned, for instance Mask, or Label.
        /// Returned values are from the metadata DB table.
        /// </param>
        /// <returns>The localized string value.</returns>
        string GetLocalizedString(int metadataId, LocalizerDataType dataType);

        /// <summary>
        /// Returns the <c>LocalizerDataType</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <remarks>
        /// If the value cannot be located in the metadata table, then the default value returned is
        /// decorated with an asterisk to indicate the value for this item was used from the default.
        /// </remarks>
        /// <param name="metadataId">The identifier for the metadata object whose localized value for the
        /// <c>LocalizerDataType</c> type is to be returned.
        /// </param>
        /// <param name="dataType">
        /// A data type indicating which value should be returned, for instance Mask, or Label.
        /// Returned values are from the metadata DB table.
        /// </param>
        /// <param name="defaultValue">
        /// Default value to be decorated with an asterisk provided the data type
        /// value for this metadata ID cannot be located.
        /// </param>
        /// <returns>The localized string value.</returns>
        string GetLocalizedString(int metadataId, LocalizerDataType dataType, string defaultValue);

        /// <summary>
        /// property fetching label for given metadata ID
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        string this[int metadataId] { get; }

        /// <summary>
        /// property fetching string given key
        /// </summary>
        /// <param name="stringKey"></param>
        /// <returns></returns>
        string this[string stringKey] { get; }

        /// <summary>
        /// Gets the value of the specified string using the managede resource assembly associated with
        /// the service provider. (jammed to TrackItCore) and the currently specified <c>CultureInfo</c>.
        /// </summary>
        /// <param name="stringKey">The key to the string whose localized value is to be retrieved.</param>
        /// <returns>The localized string value for the supplied key.</returns>
        string GetResourceString(string stringKey);

        /// <summary>
        /// Gets the value of the specified string using the managede resource assembly associated with
        /// the service provider. (jammed to TrackItCore) and the currently specified <c>CultureInfo</c>.
        /// </summary>
        /// <param name="stringKey">The key to the string whose localized value is to be retrieved.</param>
        /// <param name="defaultValue">The default value to use if no localizaed value can be found. This
        /// value is decorated with an asterisk using the same algorithm as in the
        /// <c>GetLocalizedString(Int32, LocalizerDataType, String)</c> overloaded method.</param>
        /// <returns>The localized string value for the supplied key.</returns>
        string GetResourceString(string stringKey, string defaultValue);

        /// <summary>
        /// Returns null when no custom value is set for the key.
        /// </summary>
        string GetResourceCustomString(string stringKey);

        /// <summary>
        /// Stores a custom value for the key using the caller's credentials.
        /// </summary>
        void SetResourceCustomString(SecurityCredentials securityCredentials, string stringKey, string customValue);

        /// <summary>
        /// Returns null when no default value exists for the key.
        /// </summary>
        string GetResourceDefaultString(string stringKey);

        /// <summary>
        /// Persists the supplied localized metadata entry to the metadataId entry in the metadata table
        /// and clears that ID from the dictionary to refresh it.
        /// </summary>
        /// <param name="dbSession">The session to store localized metadata information in.</param>
        /// <param name="localizedMetadata">Your actual data to store to dictionary.</param>
        void Persist(DBSession dbSession, LocalizedMetadata localizedMetadata);
        #endregion
    }
}
