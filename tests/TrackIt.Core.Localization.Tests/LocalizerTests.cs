/*
 * Checks one localizer at a time: resource strings with English fallback and a "*" mark on
 * supplied defaults, metadata texts for each LocalizerDataType, caching of LocalizedMetadata,
 * persisting a changed key, per-culture custom strings, and Reinitialize clearing caches only
 * after the stored version changes. Metadata ids 90, 91 and 92 are rows TestDatabase adds; tests
 * change the stored key of 91 and the es-ES and fr-FR custom strings.
 */
namespace TrackIt.Core.Localization.Tests
{
    using TrackIt.Core.DataAccess;
    using Xunit;

    public class LocalizerTests
    {
        [Fact]
        public void ResourceStringsComeInTheCultureWithEnglishFallback()
        {
            ILocalizer _german = Localization.GetLocalizer("de-DE");

            Assert.Equal("Speichern", _german["Common_Save"]);
            // "Common_OK" has no German text, so the English "OK" is given, and a supplied default
            // is then ignored.
            Assert.Equal("OK", _german.GetResourceString("Common_OK"));
            Assert.Equal("OK", _german.GetResourceString("Common_OK", "Okay"));
            // A default is used only for a key with no text in any culture, and comes back with
            // "*" appended.
            Assert.Equal("Okay*", _german.GetResourceString("No_Such_Key", "Okay"));
        }

        [Fact]
        public void MetadataStringsComeForEveryDataType()
        {
            ILocalizer _german = Localization.GetLocalizer("de-DE");

            Assert.Equal("Telefon", _german.GetLocalizedString(1, LocalizerDataType.Label));
            Assert.Equal("Die Telefonnummer, unter der der Anforderer erreichbar ist.", _german.GetLocalizedString(1, LocalizerDataType.Help));
            Assert.Equal("Telefonnummer des Anforderers", _german.GetLocalizedString(1, LocalizerDataType.Tooltip));
            Assert.Equal("(000) 000-0000", _german.GetLocalizedString(1, LocalizerDataType.Mask));
            Assert.Equal("Telefonnummer", _german.GetLocalizedString(1, LocalizerDataType.AccessibleName));
            Assert.Equal("Telefonnummer bearbeiten", _german.GetLocalizedString(1, LocalizerDataType.AccessibleDefaultActionDescription));
            // The int indexer gives the Label text.
            Assert.Equal("Telefon", _german[1]);
            Assert.Equal("Telefon", _german.GetLabelLocalized(1, "Phone"));
            // The parts of a path filter are joined with "|".
            Assert.Equal("Arbeitsaufträge|Offen", _german.GetPathFilterLocalized(3));
            Assert.Equal("Arbeitsaufträge|Offen", _german.GetPathFilterLocalized(3, "Open"));
        }

        [Fact]
        public void MissingMetadataTextsGiveUndefinedTheDefaultOrTheKey()
        {
            ILocalizer _english = Localization.GetLocalizer("en-US");

            // A missing text gives "Undefined " followed by the id, both for a missing data type
            // of id 2 and for the unknown id 999.
            Assert.Equal("Undefined 2", _english.GetLocalizedString(2, LocalizerDataType.Help));
            Assert.Equal("Undefined 999", _english.GetLabelLocalized(999));
            Assert.Equal("Status*", _english.GetLabelLocalized(999, "Status"));
            Assert.Equal("Help*", _english.GetLocalizedString(2, LocalizerDataType.Help, "Help"));
            // The default's "$" separators become "|" before "*" is appended: "A$B" gives "A|B*".
            Assert.Equal("A|B*", _english.GetPathFilterLocalized(999, "A$B"));
            // Id 90's label key has no resource string, so the key itself is returned.
            Assert.Equal("Missing_Key", _english.GetLabelLocalized(90));

            // Even an unknown id yields a LocalizedMetadata, cached like any other.
            LocalizedMetadata _missing = _english.GetLocalizedMetadata(999);
            Assert.Equal(999, _missing.Metadata.Id);
            Assert.Same(_missing, _english.GetLocalizedMetadata(999));
        }

        [Fact]
        public void LocalizedMetadataIsCachedAndReadFromTheDatabase()
        {
            ILocalizer _english = Localization.GetLocalizer("en-US");

            LocalizedMetadata _phone = _english.GetLocalizedMetadata(1);
            Assert.Same(_phone, _english.GetLocalizedMetadata(1));
            Assert.Equal("Phone_Label", _phone.Metadata.LabelKey);
            Assert.Equal("Phone", _phone.Label);
            Assert.Equal("Phone_Help", _english.GetLocalizedMetadataFromDatabase(null, 1).Metadata.HelpKey);

            Assert.True(_english.IsValidMetadataId(1));
            Assert.False(_english.IsValidMetadataId(999));

            LocalizedMetadata _withDefault;
            // Id 2 has the default value "Medium"; id 1 has none, so the out value is null.
            Assert.True(_english.HasDefaultValue(2, out _withDefault));
            Assert.Equal("Medium", _withDefault.Metadata.DefaultValue);
            Assert.False(_english.HasDefaultValue(1, out _withDefault));
            Assert.Null(_withDefault);
        }

        [Fact]
        public void PersistStoresTheChangedKey()
        {
            ILocalizer _english = Localization.GetLocalizer("en-US");
            LocalizedMetadata _localizedMetadata = _english.GetLocalizedMetadata(91);
            Assert.Equal("Priority", _localizedMetadata.Label);

            // The key is changed in memory and Persist writes it, after which the label resolves
            // through the new key to "Save".
            _localizedMetadata.Metadata.LabelKey = "Common_Save";
            using (DBSession _session = DBSession.OpenNew(null).Connect())
            {
                _english.Persist(_session, _localizedMetadata);
            }

            Assert.Equal("Save", _english.GetLabelLocalized(91));
            Assert.Equal("Common_Save", _english.GetLocalizedMetadataFromDatabase(null, 91).Metadata.LabelKey);
        }

        [Fact]
        public void CustomStringsArePerCultureAndPreferred()
        {
            ILocalizer _french = Localization.GetLocalizer("fr-FR");
            ILocalizer _english = Localization.GetLocalizer("en-US");
            // Custom strings start empty, and are set here with null credentials.
            Assert.Null(_french.GetResourceCustomString("Common_Save"));

            _french.SetResourceCustomString(null, "Common_Save", "Enregistrer");

            Assert.Equal("Enregistrer", _french.GetResourceCustomString("Common_Save"));
            Assert.Equal("Save", _french.GetResourceDefaultString("Common_Save"));
            Assert.Equal("Enregistrer", _french["Common_Save"]);
            // The French custom string is not seen by the English localizer.
            Assert.Null(_english.GetResourceCustomString("Common_Save"));
            Assert.Equal("Save", _english["Common_Save"]);
            // With no library string, the default lookup gives null, not the key or "*".
            Assert.Null(_french.GetResourceDefaultString("No_Such_Key"));
        }

        [Fact]
        public void ReinitializeClearsTheCacheOnlyWhenTheResourcesChanged()
        {
            ILocalizer _spanish = Localization.GetLocalizer("es-ES");
            LocalizedMetadata _cached = _spanish.GetLocalizedMetadata(92);
            int _version = _spanish.Version;

            // Reinitialize without a stored change keeps the version and the cached metadata
            // instance.
            _spanish.Reinitialize();
            Assert.Equal(_version, _spanish.Version);
            Assert.Same(_cached, _spanish.GetLocalizedMetadata(92));

            _spanish.SetResourceCustomString(null, "Reinitialize_Label", "Prioridad");
            // The label cached for id 92 still resolves to its key until the next Reinitialize.
            Assert.Equal("Reinitialize_Label", _spanish.GetLabelLocalized(92));

            // The changed version clears the cache, so the custom string "Prioridad" now appears.
            _spanish.Reinitialize();
            Assert.NotEqual(_version, _spanish.Version);
            Assert.Equal("Prioridad", _spanish.GetLabelLocalized(92));
        }
    }
}
