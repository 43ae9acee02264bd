/*
 * Reads single rows of the Metadata table into BOM Metadata objects and writes them back, through
 * SQLite commands on a DBSession. GetMetadata and IsValidMetadataId use the service's own Session.
 * GetMetadataFromDatabase and Persist take a session from the caller, so they can run on a
 * connection that another component already holds. Each column maps to one property, with SQL NULL
 * read as null and null written as NULL. The MetadataRow alias separates the row class from this
 * service class, which has the same name.
 */
namespace TrackIt.Core.Metadata
{
    using System;
    using Microsoft.Data.Sqlite;
    using TrackIt.Core.Credential;
    using TrackIt.Core.DataAccess;
    using TrackIt.Framework.Component;
    using MetadataRow = TrackIt.Core.BOM.Metadata.Metadata;

    /// <summary>
    /// The metadata service: reads and stores the rows of the metadata table.
    /// </summary>
    public class Metadata : ServiceComponent
    {
        /// <summary>
        /// The column order here fixes the ordinals 0 to 7 read in GetMetadataFromDatabase, so any
        /// change to the list must change those ordinals too.
        /// </summary>
        private const string SelectById = "SELECT Id, LabelKey, HelpKey, TooltipKey, MaskKey, AccessibleNameKey, AccessibleDefaultActionDescriptionKey, DefaultValue FROM Metadata WHERE Id = $id";

        internal Metadata(SecurityCredentials credentials)
            : base(credentials)
        {
        }

        /// <summary>
        /// Returns the metadata row with the supplied ID, or null when there is none.
        /// </summary>
        public MetadataRow GetMetadata(int id)
        {
            // Delegates to GetMetadataFromDatabase with the service's own session.
            return GetMetadataFromDatabase(Session, id);
        }

        /// <summary>
        /// Returns the metadata row with the supplied ID read through the supplied session, or
        /// null when there is none.
        /// </summary>
        public MetadataRow GetMetadataFromDatabase(DBSession dbSession, int id)
        {
            // Disposing the command leaves the session's connection open, so the session still
            // owns it.
            using (SqliteCommand _command = dbSession.CreateCommand(SelectById))
            {
                _command.Parameters.AddWithValue("$id", id);
                using (SqliteDataReader _reader = _command.ExecuteReader())
                {
                    // When no row matches, the result is null rather than an exception; only the
                    // first matching row is read.
                    if (!_reader.Read())
                        return null;

                    MetadataRow _metadata = new MetadataRow();
                    // Id needs no null check because the row matched a non-null $id.
                    _metadata.Id = _reader.GetInt32(0);
                    _metadata.LabelKey = GetString(_reader, 1);
                    _metadata.HelpKey = GetString(_reader, 2);
                    _metadata.TooltipKey = GetString(_reader, 3);
                    _metadata.MaskKey = GetString(_reader, 4);
                    _metadata.AccessibleNameKey = GetString(_reader, 5);
                    _metadata.AccessibleDefaultActionDescriptionKey = GetString(_reader, 6);
                    _metadata.DefaultValue = GetString(_reader, 7);
                    return _metadata;
                }
            }
        }

        /// <summary>
        /// Determines whether the metadata table holds a row with the supplied ID.
        /// </summary>
        public bool IsValidMetadataId(int id)
        {
            // SQLite returns COUNT(*) as a 64-bit integer, so Convert.ToInt32 narrows it; any
            // count above zero, duplicates included, means valid.
            using (SqliteCommand _command = Session.CreateCommand("SELECT COUNT(*) FROM Metadata WHERE Id = $id"))
            {
                _command.Parameters.AddWithValue("$id", id);
                return Convert.ToInt32(_command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Stores the supplied metadata row through the supplied session.
        /// </summary>
        public void Persist(DBSession dbSession, MetadataRow metadata)
        {
            // INSERT OR REPLACE replaces a row that conflicts on a unique key instead of failing.
            using (SqliteCommand _command = dbSession.CreateCommand(
                "INSERT OR REPLACE INTO Metadata (Id, LabelKey, HelpKey, TooltipKey, MaskKey, AccessibleNameKey, AccessibleDefaultActionDescriptionKey, DefaultValue) " +
                "VALUES ($id, $label, $help, $tooltip, $mask, $accessibleName, $accessibleAction, $defaultValue)"))
            {
                _command.Parameters.AddWithValue("$id", metadata.Id);
                // Null properties are passed as DBNull, because a SqliteParameter with a null
                // Value fails on execution. They are stored as SQL NULL, which GetString reads
                // back as null.
                _command.Parameters.AddWithValue("$label", (object)metadata.LabelKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$help", (object)metadata.HelpKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$tooltip", (object)metadata.TooltipKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$mask", (object)metadata.MaskKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$accessibleName", (object)metadata.AccessibleNameKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$accessibleAction", (object)metadata.AccessibleDefaultActionDescriptionKey ?? DBNull.Value);
                _command.Parameters.AddWithValue("$defaultValue", (object)metadata.DefaultValue ?? DBNull.Value);
                _command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Maps SQL NULL to null; GetString alone would throw on a NULL column.
        /// </summary>
        private static string GetString(SqliteDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }
    }
}
