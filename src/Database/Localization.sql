-- The localization component's tables and data, for a new SQLite database.

CREATE TABLE Metadata (
    Id INTEGER PRIMARY KEY,
    LabelKey TEXT,
    HelpKey TEXT,
    TooltipKey TEXT,
    MaskKey TEXT,
    AccessibleNameKey TEXT,
    AccessibleDefaultActionDescriptionKey TEXT,
    DefaultValue TEXT
);

-- The custom strings of a resource library per culture, and the version of each such resource set.
CREATE TABLE CustomString (
    LibraryName TEXT NOT NULL,
    CultureName TEXT NOT NULL,
    StringKey TEXT NOT NULL,
    Value TEXT,
    PRIMARY KEY (LibraryName, CultureName, StringKey)
);

CREATE TABLE ResourceSet (
    LibraryName TEXT NOT NULL,
    CultureName TEXT NOT NULL,
    Version INTEGER NOT NULL,
    PRIMARY KEY (LibraryName, CultureName)
);

-- Each root section of the configuration as XML, under the path of its locator, with the file it may hold.
CREATE TABLE ConfigurationSection (
    Locator TEXT PRIMARY KEY,
    Section TEXT NOT NULL,
    Data BLOB
);

INSERT INTO Metadata (Id, LabelKey, HelpKey, TooltipKey, MaskKey, AccessibleNameKey, AccessibleDefaultActionDescriptionKey, DefaultValue) VALUES
    (1, 'Phone_Label', 'Phone_Help', 'Phone_Tooltip', 'Phone_Mask', 'Phone_AccessibleName', 'Phone_AccessibleAction', NULL),
    (2, 'Priority_Label', NULL, NULL, NULL, NULL, NULL, 'Medium'),
    (3, 'OpenWorkOrders_Path', NULL, NULL, NULL, NULL, NULL, NULL),
    (4, 'WorkOrderAssigned_Message', NULL, NULL, NULL, NULL, NULL, NULL);

INSERT INTO ConfigurationSection (Locator, Section, Data) VALUES
    ('System/TrackIt.Core.Localization',
     '<section name="TrackIt.Core.Localization">
        <section name="SupportedLanguages">
          <key name="defaultLanguage" value="English" />
          <section name="English"><key name="languageDetails" translatId="1033" culture="en-US" localizedName="English" /></section>
          <section name="German"><key name="languageDetails" translatId="1031" culture="de-DE" localizedName="Deutsch" /></section>
          <section name="Spanish"><key name="languageDetails" translatId="3082" culture="es-ES" localizedName="Español" /></section>
          <section name="French"><key name="languageDetails" translatId="1036" culture="fr-FR" localizedName="Français" /></section>
          <section name="Portuguese"><key name="languageDetails" translatId="1046" culture="pt-BR" localizedName="Português" /></section>
        </section>
      </section>',
     NULL),
    ('System/TrackItConfig',
     '<section name="TrackItConfig" />',
     CAST('[International]' || char(13, 10) || 'LANGID=1033' || char(13, 10) AS BLOB));
