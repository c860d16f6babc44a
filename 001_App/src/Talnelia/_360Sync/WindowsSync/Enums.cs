/*
 * Outcome enums for a mapping, a file and a folder, each numbered implicitly from 0 in declaration
 * order, so inserting or reordering members changes their numbers.
 */
namespace Talnelia._360Sync.WindowsSync {
    /// <summary>
    /// Success is 8 here, after Disabled 0 through UnknownError 7, and an unassigned value reads as
    /// Disabled.
    /// </summary>
    public enum FileSyncMappingTerminalStatus {
        Disabled,
        DisabledConnections,
        NotLicensed,
        LockFailed,
        UnknownEndpoint,
        InitFailed,
        MappingConditionOrLimitation,
        UnknownError,
        Success,
        DidNotComplete,
        Cancelled,
        PartialSuccess,
        Failed,
        Running,
        Stopping,
        Completed,
        NotCompleted
    }

    /// <summary>
    /// Success is 5 here, and an unassigned value reads as UpdatedMetadata, the 0 member.
    /// </summary>
    public enum FileSyncFileTerminalStatus {
        UpdatedMetadata,
        InvalidFileExtension,
        NotProcessed,
        FilteredOut,
        UnknownError,
        Success,
        DidNotComplete,
        NoSyncRequired,
        InvalidFileName,
        InvalidFileSize,
        IsTemporaryFile,
        FileInUse,
        SubmittalNotProcessed,
        DownloadTimeout,
        InvalidFile,
        PermissionDenied,
        SubmittalInvalidTitle,
        PathTooLong,
        NestedLineItemSkipped,
        RfiCreatePermissionDenied,
        CorruptPhoto,
        Unsupported,
        Deleted,
        Renamed,
        Completed
    }

    /// <summary>
    /// Success is 2 here, and an unassigned value reads as NotFound.
    /// </summary>
    public enum FileSyncFolderTerminalStatus {
        NotFound,
        SkippedDueToDepth,
        Success,
        DidNotComplete,
        InvalidFolderName,
        PartialSuccess,
        Failed,
        Cancelled,
        Completed
    }
}
