/*
 * Checks the static Localization entry points: one cached localizer per culture name, a default
 * localizer that follows DefaultCultureName, and turning LocalizedString values into text through
 * a localizer. Texts come from the shared test database and the compiled resources.
 */
namespace TrackIt.Core.Localization.Tests
{
    using System;
    using TrackIt.Core.BOM;
    using Xunit;

    public class LocalizationTests
    {
        [Fact]
        public void EachCultureHasItsOwnLabelsAndResourceStrings()
        {
            ILocalizer _english = Localization.GetLocalizer("en-US");
            ILocalizer _german = Localization.GetLocalizer("de-DE");

            // Metadata id 2 has a different label in each culture.
            Assert.Equal("Priority", _english.GetLabelLocalized(2));
            Assert.Equal("Priorität", _german.GetLabelLocalized(2));
            Assert.Equal("Save", _english.GetResourceString("Common_Save"));
            Assert.Equal("Speichern", _german.GetResourceString("Common_Save"));
        }

        [Fact]
        public void GetLocalizerGivesOneLocalizerPerCultureAndTheDefaultFollowsTheDefaultCulture()
        {
            ILocalizer _german = Localization.GetLocalizer("de-DE");
            Assert.Same(_german, Localization.GetLocalizer("de-DE"));
            Assert.Equal("de-DE", _german.CultureInfo.Name);
            // An empty culture name is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => Localization.GetLocalizer(""));

            Assert.Equal("en-US", Localization.SystemCultureName);
            Assert.Equal(new[] { "en", "de", "es", "fr", "pt" }, Localization.InstallerSupportedLanguages);
            Assert.Equal("en-US", Localization.GetDefaultLocalizer().CultureInfo.Name);
            try
            {
                // DefaultCultureName is process-wide, so it is put back in the finally block for
                // later tests.
                Localization.DefaultCultureName = "de-DE";
                Assert.Same(_german, Localization.GetDefaultLocalizer());
            }
            finally
            {
                Localization.DefaultCultureName = Localization.SystemCultureName;
            }
        }

        [Fact]
        public void GetLocalizedStringGivesThePlainTextOrTheLabelFilledWithTheValues()
        {
            ILocalizer _german = Localization.GetLocalizer("de-DE");

            // Plain text comes back unchanged, while a metadata id with values gives that label
            // filled with 42 and "Anna" in the localizer's culture.
            Assert.Equal("Fertig", Localization.GetLocalizedString(_german, new LocalizedString("Fertig")));
            Assert.Equal("Arbeitsauftrag 42 ist Anna zugewiesen.", Localization.GetLocalizedString(_german, new LocalizedString(4, 42, "Anna")));
            Assert.Equal("Work order 42 is assigned to Anna.", Localization.GetLocalizedString(Localization.GetLocalizer("en-US"), new LocalizedString(4, 42, "Anna")));
        }
    }
}
