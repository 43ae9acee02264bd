namespace TrackIt.Core.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using TrackIt.Core.BOM;
    using TrackIt.Core.BOM.Metadata;
    using TrackIt.Core.Credential;
    using TrackIt.Core.DataAccess;
    using TrackIt.Core.Metadata;
    using TrackIt.Core.ResourceManagement;
    using TrackIt.Framework.Component;
    using TrackIt.Framework.ErrorHandling;
    using TrackIt.Utility.Common;
    using TrackIt.Utility.Common.Logging;
    using Metadata = TrackIt.Core.BOM.Metadata.Metadata;
    using MetadataService = TrackIt.Core.Metadata.Metadata;

    /// <summary>
    /// This class implements the <c>ILocalizer</c> localizer service.
    /// </summary>
    internal class Localizer : ILocalizer
    {
        #region Fields

        /// <summary>
        /// A constant for the default resource library name for core Connect2 fields.
        /// </summary>
        private const string DefaultResourceLibraryName = "TrackItCore";
        /// <summary>
        /// Marker that indicates a missing Metadata value.
        /// </summary>
        private const string UndefinedValueMarker = "*";

        /// <summary>
        /// The resource manager instance the service provider acts as a façade over.
        /// </summary>
        private ResourceManager _manager;

        /// <summary>
        /// This message is used when a resource key defined in the metadata value does not add up
        /// to a resource found in the localizer's associated Resource Library. It is formatted
        /// to supply the key type, the resource key, and metadata ID in the bracketed
        /// out arguments.
        /// </summary>
        private const string _localizationNotFoundMessage = "No localization value found for {0} key {1} in metada ID = '{2}'";
        
        #endregion

        #region ILocalizer Implementation

        /// <summary>
        /// Returns a CultureInfo for the culture used to find localized resource strings.
        /// </summary>
        public CultureInfo CultureInfo
        {
            // The culture fixed at construction from the culture name.
            get { return _manager.CultureInfo; }
        }

        /// <summary>
        /// This method trivially returns the ResourceSetVersion value
        /// for this localizer.
        /// </summary>
        /// <remarks>
        /// Other objects can use this value to ascertain whether the
        /// resources for this localizer have been updated since the remembered
        /// version value.
        /// </remarks>
        public int Version
        {
            get
            {
                // Changes after Reinitialize when the resource store was updated; callers compare
                // it against a remembered value.
                return _manager.ResourceSetVersion;
            }
        }

        /// <summary>
        /// A dictionary of localized metadata objects that have been
        /// obtained off the database and therefore should be cached for
        /// any repeat calls.
        /// </summary>
        /// <remarks>
        /// If some changes occur to the storage, this dictionary will be
        /// cleared in the <c>Reinitialize</c> method.
        /// </remarks>
        private Dictionary<int, LocalizedMetadata> _localizedMetaDataCache = new Dictionary<int, LocalizedMetadata>();

        /// <summary>
        /// A synchronization lock to enable thread-safe access to the dictionaries of localized
        /// metadata.
        /// </summary>
        private object _cacheLock = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Internal default constructor that creates a new instance of the <c>ILocalizer</c> service provider.
        /// </summary>
        internal Localizer(String cultureName)
        {
            // CreateSpecificCulture throws on an unknown culture name, so no localizer is cached
            // for it.
            _manager = new ResourceManager(DefaultResourceLibraryName, CultureInfo.CreateSpecificCulture(cultureName));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Load metadata for the metadataId and returns it.
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        private Metadata GetMetadataObject(Int32 metadataId)
        {
            // Never returns null; a failed load yields an empty Metadata so the caller still
            // caches an entry.
            Metadata _metadata = null;

            try
            {
                // Opened without credentials.
                using (MetadataService _instance = MetadataFactory.GetInstance(null))
                {
                    _metadata = _instance.GetMetadata(metadataId);
                }
            }
            catch (FrameworkException)
            {
                //--Allow our framework exceptions, like SecurityException, to pass.
                throw;
            }
            catch (Exception ex)
            {
                string _exceptionFullName = ex.GetType().FullName;
                // Any exception whose type name contains "Security" is rethrown rather than
                // tolerated.
                if (_exceptionFullName.Contains("Security")) throw;   // Re-Catch or throw security exceptions.

                // Tolerate any other issues in communicating metadata... but reported.
                Log.Warn(ex, "Could not obtain localization information for Metadata ID = {0}", metadataId);
            }

            //--Just make sure we have something to work with.
            if (_metadata == null)
            {
                // An empty object caches blank values for this ID until Reinitialize or Persist
                // clears it.
                _metadata = new Metadata();
                _metadata.Id = metadataId;
            }

            return _metadata;
        }

        /// <summary>
        /// Creates a <c>LocalizedMetadata</c> instance from the supplied metadata database object, adds the
        /// metadata object and localization values to the localized metadata cache, and returns the result.
        /// </summary>
        /// <param name="metadataObject"></param>
        /// <returns></returns>
        private LocalizedMetadata CreateLocalizedMetadataAndAddToCache(Metadata metadataObject)
        {
            // Callers must hold _cacheLock, because this writes to the shared cache dictionary.
            int _metadataId = metadataObject.Id;

            //--Create a return value object and place the metadata instance in it.
            LocalizedMetadata _localizedMetadata = new LocalizedMetadata();
            _localizedMetadata.Metadata = metadataObject;

            //--Value retrieved from the resource library for each key below; it is set again in
            //--each if statement, so don't use it outside of them.
            String _localizedValue = String.Empty;

            //--Accessible Name
            String _resourceKey = metadataObject.AccessibleNameKey;
            // Each resource key below is looked up in the resource library; a missing translation
            // falls back to the raw key and is logged, and an empty key leaves the property as
            // String.Empty.
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Accessible Name", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                // The raw key stands in, so a missing translation shows as its key text in the
                // user interface.
                _localizedMetadata.AccessibleName = _localizedValue;
            }

            //Accesible Default Action
            _resourceKey = metadataObject.AccessibleDefaultActionDescriptionKey;
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Accessible Default Action", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                _localizedMetadata.AccessibleDefaultActionDescription = _localizedValue;
            }

            //Label
            _resourceKey = metadataObject.LabelKey;
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Label", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                _localizedMetadata.Label = _localizedValue;
            }

            //Tool tip
            _resourceKey = metadataObject.TooltipKey;
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Tooltip", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                _localizedMetadata.Tooltip = _localizedValue;
            }

            //Help
            _resourceKey = metadataObject.HelpKey;
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Help", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                _localizedMetadata.Help = _localizedValue;
            }

            //--Mask
            _resourceKey = metadataObject.MaskKey;
            if (ValueUtility.IsNotEmptyOrNullString(_resourceKey))
            {
                //--Get the value
                _localizedValue = GetResourceString(_resourceKey);

                if (ValueUtility.IsEmptyOrNullString(_localizedValue))
                {
					Log.Warn(_localizationNotFoundMessage, "Mask", _resourceKey, _metadataId);

					//--Use the obtained key temporarily.
					_localizedValue = _resourceKey;
				}

                _localizedMetadata.Mask = _localizedValue;
            }

            // Skips adding an ID that is already cached; the caller then returns a new object that
            // is not the cached one.
            if (!_localizedMetaDataCache.ContainsKey(_metadataId))
            {
                _localizedMetaDataCache.Add(_metadataId, _localizedMetadata);
            }

            return _localizedMetadata;
        }

        /// <summary>
        /// Reinitializes the dictionary part of the localizer service for reuse after updating the reource store it is
        /// reclaiming resources from.
        /// </summary>
        public void Reinitialize()
        {
            // The cache is cleared only when the version actually changes, so unchanged resources
            // keep their cached entries.
            int _previousResourceSetVersion = _manager.ResourceSetVersion;

            //--Call the reinitialization routine on the manager. This will set the new resource set version.
            _manager.Reinitialize();

            //--Compare the version.
            if (_previousResourceSetVersion != _manager.ResourceSetVersion)
            {
                //--If they differ, clear the cache.
                lock (_cacheLock)
                {
                    // Cleared under the same lock used by readers, so no lookup sees a
                    // half-cleared dictionary.
                    _localizedMetaDataCache.Clear();
                }
            }
        }

        /// <summary>
        /// property fetching string given key
        /// </summary>
        /// <param name="stringKey"></param>
        /// <returns></returns>
        public string this[string stringKey]
        {
            get
            {
                // Missing keys are handled by the resource manager, not here.
                return GetResourceString(stringKey);
            }
        }

        /// <summary>
        /// property fetching label for given metadata ID
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        public string this[int metadataId]
        {
            get
            {
                return GetLabelLocalized(metadataId);
            }
        }

        #region ILocalizer Methods

        /// <summary>
        /// Gets the value of the specified string using the managede resource assembly associated with
        /// the service provider. (jammed to TrackItCore) and the currently specified <c>CultureInfo</c>.
        /// </summary>
        /// <param name="stringKey">The key to the string whose localized value is to be retrieved.</param>
        /// <returns>The localized string value for the supplied key.</returns>
        public String GetResourceString(String stringKey)
        {
            //--Get the value from the manager. Resource manager handles exceptional cases.
            return _manager[stringKey];
        }

        /// <summary>
        /// Gets the value of the specified string using the managede resource assembly associated with
        /// the service provider. (jammed to TrackItCore) and the currently specified <c>CultureInfo</c>.
        /// </summary>
        /// <param name="stringKey">The key to the string whose localized value is to be retrieved.</param>
        /// <param name="defaultValue">The default value to use if no localizaed value can be found. This
        /// value is decorated with an asterisk using the same algorithm as in the
        /// <c>GetLocalizedString(Int32, LocalizerDataType, String)</c> overloaded method.</param>
        /// <returns>The localized string value for the supplied key.</returns>
        public String GetResourceString(String stringKey, String defaultValue)
        {
            String _returnValue = GetResourceString(stringKey);

            // A result starting with "Undefined" counts as missing. For example, a default of
            // "Status" yields "Status*".
            if (ValueUtility.IsEmptyOrNullString(_returnValue) || _returnValue.StartsWith("Undefined"))
            {
                // A null default still yields "*".
                _returnValue = defaultValue + UndefinedValueMarker;
            }
            return _returnValue;
        }

        /// <summary>
        /// Returns the <c>PathFilter</c> type localized value for the specified metadata ID. 
        /// </summary>
        /// <remarks>
        /// This method calls the GetLocalizedString method and replaces any $ characters with | pipes.
        /// </remarks>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>PathPart</c> type is to be returned.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        public String GetPathFilterLocalized(int metadataId)
        {
            String _returnValue = GetLocalizedString(metadataId, LocalizerDataType.Label);
            // Only the Label is used; for example "A$B" becomes "A|B".
            if (string.IsNullOrEmpty(_returnValue))
            {
                return _returnValue;
            }
            // Only the $ character is replaced; other characters pass unchanged.
            return _returnValue.Replace('$', '|');
        }

        /// <summary>
        /// Returns the <c>PathFilter</c> type localized value for the specified metadata ID. 
        /// </summary>
        /// <remarks>
        /// If the value cannot be located in the metadata table, then the default value returned is
        /// decorated with an asterisk to indicate the value for this item was used from the default.
        /// This method calls the GetLocalizedString method, then replaces any $ characters with | pipes.
        /// </remarks>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>PathPart</c> type is to be returned.
        /// </param>
        /// <param name="defaultValue">
        /// Default value to decorate with an asterisk if the
        /// localized string for <c>PathPart</c> value cannot be found.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        public String GetPathFilterLocalized(Int32 metadataId, String defaultValue)
        {
            // A default value that contains $ also gets pipes, since the replacement runs after
            // the marker is added.
            String _returnValue = GetLocalizedString(metadataId, LocalizerDataType.Label, defaultValue);
            if (string.IsNullOrEmpty(_returnValue))
            {
                return _returnValue;
            }
            return _returnValue.Replace('$', '|');
        }

        /// <summary>
        /// Returns the <c>Label</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>Label</c> type is to be returned.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        public String GetLabelLocalized(Int32 metadataId)
        {
            return GetLocalizedString(metadataId, LocalizerDataType.Label);
        }

        /// <summary>
        /// Returns the <c>Label</c> type localized value for the specified metadata ID.
        /// If the value cannot be located in the metadata table, then the default value
        /// returned is decorated with an asterisk to indicate the value for this item
        /// was used from the default.
        /// </summary>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
        /// <c>Label</c> type is to be returned.
        /// </param>
        /// <param name="defaultValue">
        /// Default value to decorate with an asterisk if the
        /// localized string for <c>Label</c> value cannot be found.
        /// </param>
        /// <returns>The localized string value associated with the <c>Label</c> type for the specified metadata ID.</returns>
        public String GetLabelLocalized(Int32 metadataId, String defaultValue)
        {
            return GetLocalizedString(metadataId, LocalizerDataType.Label, defaultValue);
        }

        /// <summary>
        /// Returns the <c>LocalizerDataType</c> type localized value for the specified metadata ID.
        /// If the value cannot be located in the metadata table, then the default value
        /// returned is decorated with an asterisk to indicate the value for this item
        /// was used from the default.
        /// </summary>
        /// <param name="metadataId">The identifier of the metadata object whose localized value for the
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
        public String GetLocalizedString(Int32 metadataId, LocalizerDataType dataType, String defaultValue)
        {
            // The two-argument overload never returns empty, so in practice the fallback fires on
            // its "Undefined" results.
            String _returnValue = GetLocalizedString(metadataId, dataType);

            // A real translation that itself starts with "Undefined" is also replaced by the
            // default.
            if(ValueUtility.IsEmptyOrNullString(_returnValue) || _returnValue.StartsWith("Undefined"))
            {
                _returnValue = defaultValue + UndefinedValueMarker;
            }

            return _returnValue;
        }

        /// <summary>
        /// Returns the <c>LocalizerDataType</c> type localized value for the specified metadata ID.
        /// </summary>
        /// <param name="metadataId">
        /// The identifier for the metadata object whose localized value for the <c>LocalizerDataType</c> type is to be returned.
        /// </param>
        /// <param name="dataType">
        /// A data type indicating which value should be returned, for instance Mask, or Label.
        /// Returned values are from the metadata DB table.
        /// </param>
        /// <returns>
        /// The localized string value.
        /// </returns>
        public String GetLocalizedString(Int32 metadataId, LocalizerDataType dataType)
        {
            // Failures never throw except framework and security exceptions; the result is always
            // non-empty.
            String _returnValue = String.Empty;

            //--Make sure we can access the metadata (avoid dimming the localized entry array)
            try
            {
                // The first call for an ID loads metadata and resolves every localized value at
                // once, under the cache lock.
                LocalizedMetadata _localizedMetadata = GetLocalizedMetadata(metadataId);

                switch (dataType)
                {
                    case LocalizerDataType.AccessibleDefaultActionDescription:
                        _returnValue = _localizedMetadata.AccessibleDefaultActionDescription;
                        break;
                    case LocalizerDataType.AccessibleName:
                        _returnValue = _localizedMetadata.AccessibleName;
                        break;
                    case LocalizerDataType.Tooltip:
                        _returnValue = _localizedMetadata.Tooltip;
                        break;
                    case LocalizerDataType.Label:
                        _returnValue = _localizedMetadata.Label;
                        break;
                    case LocalizerDataType.Mask:
                        _returnValue = _localizedMetadata.Mask;
                        break;
                    case LocalizerDataType.Help:
                        _returnValue = _localizedMetadata.Help;
                        break;
                    default:
                        // Reached only for enum values not listed; the stack trace is built only
                        // when warnings are logged, because it is costly.
                        if (Log.IsWarnLoggingEnabled)
                        {
                            String _callerStackTrace = ErrorUtility.GetCallerStackTrace();
                            Log.Warn("No key of type '{0}' found for metadata ID = '{1}' requested from:\n\t\t{2}", dataType.ToString(), metadataId, _callerStackTrace);
                        }
                        break;
                }
            }
            //--Allow our framework exceptions, like SecurityException, to pass.
            catch (FrameworkException)
            {
                throw;
            }
            catch (Exception anyException)
            {
                string _exceptionFullName = anyException.GetType().FullName;
                // The exception type name is tested for "Security" so that such exceptions
                // propagate even when not framework types.
                if (_exceptionFullName.Contains("Security")) throw;   // Re-Catch or throw security exceptions.

                // Crude and evil, but this is for sessions without database access, and we need a best effort attempt to return
                // something, at least as a last ditch effort. This gives the numeric string of the metadata ID.
                _returnValue = Convert.ToString(metadataId);

                // Tolerate any other issues in communicating metadata... but reported.
                Log.Warn(anyException, "Could not obtain localization information for Metadata ID = {0}", metadataId);
            }

            // For example, ID 42 with no label gives "Undefined 42", which the default-value
            // overloads detect by its prefix.
            if (ValueUtility.IsEmptyOrNullString(_returnValue))
            {
                _returnValue = String.Format("{0} {1}", "Undefined", metadataId);
            }

            return _returnValue;
        }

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
        public LocalizedMetadata GetLocalizedMetadataFromDatabase(SecurityCredentials credentials, int metadataId)
        {
            Metadata _metadata = null;

            DBSession _dbSession;

            // The session is opened before the try; if OpenNew throws, there is nothing to close.
            _dbSession = DBSession.OpenNew(credentials);

            try
            {
                // Get the metadata with all permanently detached related objects
                using (_dbSession = _dbSession.Connect())
                {
                    // Detaching is required because the metadata is used after the session is
                    // closed.
                    _metadata = GetMetadataFromDatabase(_dbSession, metadataId);
                    // Must detach metadata because metadata will be used after _dbSession is CLOSED
                    _dbSession.Detach(_metadata);
                }
            }
            finally
            {
                // Runs after using has already disposed the session, so Close must tolerate a
                // disposed session.
                _dbSession.Close();
            }
            LocalizedMetadata _localizedMetadata = null;

            lock (_cacheLock)
            {
                // A cached entry keeps its old localized strings; only its Metadata is replaced,
                // so changed keys take effect only after Persist or Reinitialize.
                if (_localizedMetaDataCache.ContainsKey(metadataId))
                {
                    // Retrieve the cached value
                    _localizedMetadata = _localizedMetaDataCache[metadataId];
                    // Replace with copy off the new data base
                    _localizedMetadata.Metadata = _metadata;
                }
                else
                {
                    _localizedMetadata = CreateLocalizedMetadataAndAddToCache(_metadata);
                }
            }
            return _localizedMetadata;
        }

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
        public LocalizedMetadata GetLocalizedMetadata(int metadataId)
        {
            LocalizedMetadata _localizedMetadata = null;

            // Loading runs inside the lock, so a slow metadata read blocks every other lookup on
            // this localizer.
            lock (_cacheLock)
            {
                if (_localizedMetaDataCache.ContainsKey(metadataId))
                {
                    //--Retrieve the cached value
                    _localizedMetadata = _localizedMetaDataCache[metadataId];
                }
                else
                {
                    Metadata _metadataObject = GetMetadataObject(metadataId);
                    _localizedMetadata = CreateLocalizedMetadataAndAddToCache(_metadataObject);
                }
            }
            return _localizedMetadata;
        }

        /// <summary>
        /// Retrieves a <c>Metadata</c> instance from the database that represents the given
        /// metadata entry's values.
        /// </summary>
        /// <param name="dbSession">A database session to use when performing the query.</param>
        /// <param name="metadataId">The metadata identifier to find in the database to return.</param>
        /// <returns>A <c>Metadata</c> instance for the specified metadata id.</returns>
        public Metadata GetMetadataFromDatabase(DBSession dbSession, int metadataId)
        {
            // Opened without credentials; the caller's session supplies database access.
            using (MetadataService metadataService = MetadataFactory.GetInstance(null))
            {
                return metadataService.GetMetadataFromDatabase(dbSession, metadataId);
            }
        }

        /// <summary>
        /// Determines whether the supplied metadata ID is valid.
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        public bool IsValidMetadataId(int metadataId)
        {
            using (MetadataService metadataService = MetadataFactory.GetInstance(null))
            {
                return metadataService.IsValidMetadataId(metadataId);
            }
        }

        /// <summary>
        /// Returns the custom string value for a supplied string key.
        /// </summary>
        /// <param name="stringKey">The key to the string whose custom value is to be retrieved.</param>
        /// <returns>
        /// The custom value of the string if present; otherwise, returns <c>null</c>.
        /// </returns>
        public string GetResourceCustomString(string stringKey)
        {
            // Null when no custom value exists.
            return _manager.GetCustomString(stringKey);
        }

        /// <summary>
        /// Sets the custom string value for a key.
        /// </summary>
        /// <param name="securityCredentials"></param>
        /// <param name="stringKey">The key to the string whose custom value is being set.</param>
        /// <param name="customValue">The custom value for the string.</param>
        public void SetResourceCustomString(SecurityCredentials securityCredentials, string stringKey, string customValue)
        {
            _manager.SetCustomString(securityCredentials, stringKey, customValue);
        }

        /// <summary>
        /// Returns the default string value for a supplied string key.
        /// </summary>
        /// <param name="stringKey">The key to the string whose default value is to be retrieved.</param>
        /// <returns>
        /// The default value of the string if present; otherwise, returns <c>null</c>.
        /// </returns>
        public string GetResourceDefaultString(string stringKey)
        {
            return _manager.GetDefaultString(stringKey);
        }

        /// <summary>
        /// Persists the supplied localized metadata entry to the metadataId entry in the metadata table
        /// and clears that ID from the dictionary to refresh it.
        /// </summary>
        /// <param name="dbSession">The session to store localized metadata information in.</param>
        /// <param name="localizedMetadata">Your actual data to store to dictionary.</param>
        public void Persist(DBSession dbSession, LocalizedMetadata localizedMetadata)
        {
            // The cache entry is removed before the store, so a concurrent read can cache the old
            // value again before Persist finishes.
            lock (_cacheLock)
            {
                //--Remove the cache key. This will force the system to pull the updated
                //--value the next time it is asked for.
                _localizedMetaDataCache.Remove(localizedMetadata.Metadata.Id);
            }

            // Uses the session's credentials, unlike the reads above, which use none.
            using (MetadataService _metadataService = MetadataFactory.GetInstance(dbSession.Credentials))
            {
                _metadataService.Persist(dbSession, localizedMetadata.Metadata);
            }
        }

        /// <summary>
        /// Returns the localized string for the <c>LocalizedString</c> instance
        /// provided. This is the text for the supplied language.
        /// </summary>
        /// <param name="localizedString">
        /// The <c>LocalizedString</c> instance to resolve into language specific text.
        /// </param>
        /// <returns>
        /// The localized text.
        /// </returns>
        public string GetLocalizedString(LocalizedString localizedString)
        {
            // Throws on a null argument.
            ValueUtility.AssertNotNullObject("localizedString", localizedString);

            //--Start with the default text for the language.
            string _returnValue = localizedString.Text;

            //--Check for a metadata defined localization for this string.
            if (localizedString.IsMetadataDefined)
            {
                //--Current strings can only have substitutions based on the Label from 
                //--the metadata table.
                string _formatMessage = GetLabelLocalized(localizedString.UIFieldId.Value);
                // The label acts as a format string; braces in a translation that do not match the
                // substitution values make String.Format throw.
                _returnValue = string.Format(_formatMessage, localizedString.SubstitutionValues);
            }

            return _returnValue;
        }

        /// <summary>
        /// Determines whether the supplied metadataId has a default value defined in Metadata table
        /// </summary>
        /// <param name="metadataId"></param>
        /// <param name="metadata">out parameter</param>
        /// <returns>true = Default value defined, out metadata is LocalizedMetadata that saves the value.
        /// false = No defined default value, out metadata is null.</returns>
        public bool HasDefaultValue(Int32 metadataId, out LocalizedMetadata metadata)
        {
            bool _ret = false;
            // Never null here, because GetLocalizedMetadata always returns an entry.
            LocalizedMetadata _localizedMetaData = GetLocalizedMetadata(metadataId);
            if (_localizedMetaData != null &&
                _localizedMetaData.Metadata.DefaultValue != null &&
                _localizedMetaData.Metadata.DefaultValue != string.Empty)
            {
                metadata = _localizedMetaData;
                _ret = true;
            }
            else
            {
                metadata = null;
            }

            return _ret;
        }
        #endregion
        #endregion Methods
    }
}
