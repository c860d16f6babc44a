using System.Collections.Generic;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// Holds the settings for one file sync integration. Every option is a plain bool that defaults
    /// to false, so a newly created instance has every behaviour switched off until a caller sets
    /// it. DisplayName starts as null and no value is checked or validated here.
    /// </summary>
    public class ConfigFileSync : IntegrationConfigBase
    {
        /// <summary>
        /// Indicates whether the latest file should be updated.
        /// </summary>
        private bool _updateLatestFile;

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        private string _displayName;

        /// <summary>
        /// Indicates whether the destination files should be kept.
        /// </summary>
        private bool _keepDestinationFiles;

        /// <summary>
        /// Indicates whether file names should be normalized.
        /// </summary>
        private bool _normalizeFileNames;

        /// <summary>
        /// Indicates whether failed transfers should be retried.
        /// </summary>
        private bool _retryFailedTransfers;

        /// <summary>
        /// Indicates whether metadata should be set for existing files.
        /// </summary>
        private bool _setMetadataForExistingFiles;

        /// <summary>
        /// Indicates whether statistics should be shown.
        /// </summary>
        private bool _showStatistics;

        /// <summary>
        /// Indicates whether Windows metadata should be stored locally.
        /// </summary>
        private bool _storeWindowsMetadataLocally;

        /// <summary>
        /// Indicates whether unsupported characters should be replaced.
        /// </summary>
        private bool _replaceUnsupportedChars;

        /// <summary>
        /// Indicates whether the sync should be forced and metadata ignored.
        /// </summary>
        private bool _forceSyncIgnoreMetadata;

        /// <summary>
        /// Indicates whether deletions should be propagated.
        /// </summary>
        private bool _propagateDeletions;

        /// <summary>
        /// Gets or sets the file synchronization mappings.
        /// </summary>
        /// <value>The file synchronization mappings.</value>
        private List<ConfigFileSyncMapping> _mappings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigFileSync"/> class.
        /// </summary>
        public ConfigFileSync()
        {
            // The constructor starts Mappings as an empty list so callers can add to it or loop
            // over it without a null check. The Mappings setter does no checking, though, so
            // assigning null later puts that null back. An instance with no mappings is still
            // valid and simply holds nothing to sync. Several flags touch the same concerns:
            // NormalizeFileNames and ReplaceUnsupportedChars both affect names, and
            // KeepDestinationFiles and PropagateDeletions both affect what happens to destination
            // files. This class does not check whether those pairs conflict, so any ordering or
            // precedence between them is decided by the code that reads the settings.
            Mappings = new List<ConfigFileSyncMapping>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the latest file should be updated.
        /// </summary>
        /// <value><c>true</c> if the latest file should be updated; otherwise, <c>false</c>.</value>
        public bool UpdateLatestFile { get => _updateLatestFile; set => _updateLatestFile = value; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName { get => _displayName; set => _displayName = value; }
        /// <summary>
        /// Gets or sets a value indicating whether the destination files should be kept.
        /// </summary>
        /// <value><c>true</c> if the destination files should be kept; otherwise, <c>false</c>.</value>
        public bool KeepDestinationFiles { get => _keepDestinationFiles; set => _keepDestinationFiles = value; }

        /// <summary>
        /// Gets or sets a value indicating whether file names should be normalized.
        /// </summary>
        /// <value><c>true</c> if file names should be normalized; otherwise, <c>false</c>.</value>
        public bool NormalizeFileNames { get => _normalizeFileNames; set => _normalizeFileNames = value; }

        /// <summary>
        /// Gets or sets a value indicating whether failed transfers should be retried.
        /// </summary>
        /// <value><c>true</c> if failed transfers should be retried; otherwise, <c>false</c>.</value>
        public bool RetryFailedTransfers { get => _retryFailedTransfers; set => _retryFailedTransfers = value; }

        /// <summary>
        /// Gets or sets a value indicating whether metadata should be set for existing files.
        /// </summary>
        /// <value><c>true</c> if metadata should be set for existing files; otherwise, <c>false</c>.</value>
        public bool SetMetadataForExistingFiles { get => _setMetadataForExistingFiles; set => _setMetadataForExistingFiles = value; }

        /// <summary>
        /// Gets or sets a value indicating whether statistics should be shown.
        /// </summary>
        /// <value><c>true</c> if statistics should be shown; otherwise, <c>false</c>.</value>
        public bool ShowStatistics { get => _showStatistics; set => _showStatistics = value; }

        /// <summary>
        /// Gets or sets a value indicating whether Windows metadata should be stored locally.
        /// </summary>
        /// <value><c>true</c> if Windows metadata should be stored locally; otherwise, <c>false</c>.</value>
        public bool StoreWindowsMetadataLocally { get => _storeWindowsMetadataLocally; set => _storeWindowsMetadataLocally = value; }

        /// <summary>
        /// Gets or sets a value indicating whether unsupported characters should be replaced.
        /// </summary>
        /// <value><c>true</c> if unsupported characters should be replaced; otherwise, <c>false</c>.</value>
        public bool ReplaceUnsupportedChars { get => _replaceUnsupportedChars; set => _replaceUnsupportedChars = value; }

        /// <summary>
        /// Gets or sets a value indicating whether the sync should be forced and metadata ignored.
        /// </summary>
        /// <value><c>true</c> if the sync should be forced and metadata ignored; otherwise, <c>false</c>.</value>
        public bool ForceSyncIgnoreMetadata { get => _forceSyncIgnoreMetadata; set => _forceSyncIgnoreMetadata = value; }

        /// <summary>
        /// Gets or sets a value indicating whether deletions should be propagated.
        /// </summary>
        /// <value><c>true</c> if deletions should be propagated; otherwise, <c>false</c>.</value>
        public bool PropagateDeletions { get => _propagateDeletions; set => _propagateDeletions = value; }

        /// <summary>
        /// Gets or sets the file synchronization mappings.
        /// </summary>
        /// <value>The file synchronization mappings.</value>
        public List<ConfigFileSyncMapping> Mappings { get => _mappings; set => _mappings = value; }
    }
}
