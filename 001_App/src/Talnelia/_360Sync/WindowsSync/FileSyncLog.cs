/*
 * Holds the record of one file sync run as a tree of plain mutable objects: a run owns a list of
 * mappings, each mapping owns its root folders, and each folder owns its files and, recursively,
 * its subfolders. No member computes anything, since every property only reads or writes its
 * backing field. Totals such as DataSynced and TotalFiles at run, folder and file level therefore
 * agree only if the code that fills them keeps them in step. The empty constructors leave every
 * list null, so callers must assign Mappings, RootFolders, Files or SubFolders before adding to
 * them.
 */
using System;
using System.Collections.Generic;

namespace Talnelia._360Sync.WindowsSync;

public class FileSyncLog
{
    private List<FileSyncMappingLog> _mappings;
    private bool _isComplete;
    private bool _isPublishModel;
    private bool _isIssueManagement;
    private long _dataSynced;
    /// <summary>
    /// Both times stay null until assigned, so code that takes a duration must check each for null
    /// first; a run can carry a StartTime with no EndTime.
    /// </summary>
    private DateTime? _startTime;
    private DateTime? _endTime;
    
    public FileSyncLog()
    {
    }

    public List<FileSyncMappingLog> Mappings
    {
        get => _mappings;
        set => _mappings = value;
    }

    public bool IsComplete
    {
        get => _isComplete;
        set => _isComplete = value;
    }

    public bool IsPublishModel
    {
        get => _isPublishModel;
        set => _isPublishModel = value;
    }

    public bool IsIssueManagement
    {
        get => _isIssueManagement;
        set => _isIssueManagement = value;
    }

    public long DataSynced
    {
        get => _dataSynced;
        set => _dataSynced = value;
    }

    /// <summary>
    /// Files of the run: the sum of the root folders' file counts.
    /// </summary>
    public int TotalFiles { get; set; }

    public DateTime? StartTime
    {
        get => _startTime;
        set => _startTime = value;
    }

    public DateTime? EndTime
    {
        get => _endTime;
        set => _endTime = value;
    }
}

public class FileSyncMappingLog
{
    private string _mappingId;
    private string _mappingName;
    private List<FileSyncFolderLog> _rootFolders;

    /// <summary>
    /// Null here is distinct from every enum member, so an unset status never reads as a real one.
    /// </summary>
    private FileSyncMappingTerminalStatus? _terminalStatus;
    /// <summary>
    /// Three states: null when no publish result was recorded, otherwise true or false; readers
    /// that test only for false treat null as not failed.
    /// </summary>
    private bool? _publishModelSuccess;
    private string _publishModelMessage;
    /// <summary>
    /// Nothing links this count to the run's IsIssueManagement flag; each is set on its own.
    /// </summary>
    private int _issueManagementCount;
    private bool _ignoreOnResync;

    public FileSyncMappingLog()
    {
    }

    public string Id
    {
        get => _mappingId;
        set => _mappingId = value;
    }

    public string Name
    {
        get => _mappingName;
        set => _mappingName = value;
    }

    public List<FileSyncFolderLog> RootFolders
    {
        get => _rootFolders;
        set => _rootFolders = value;
    }

    public FileSyncMappingTerminalStatus? TerminalStatus
    {
        get => _terminalStatus;
        set => _terminalStatus = value;
    }

    public bool? PublishModelSuccess
    {
        get => _publishModelSuccess;
        set => _publishModelSuccess = value;
    }

    public string PublishModelMessage
    {
        get => _publishModelMessage;
        set => _publishModelMessage = value;
    }

    public int IssueManagementCount
    {
        get => _issueManagementCount;
        set => _issueManagementCount = value;
    }

    public bool IgnoreOnResync
    {
        get => _ignoreOnResync;
        set => _ignoreOnResync = value;
    }
}

public class FileSyncFolderLog
{
    private string _folderName;
    /// <summary>
    /// Stored apart from the Files list and never checked against it. For example, NumFiles set to
    /// 10 while Files holds 8 entries keeps reporting 10.
    /// </summary>
    private int _numFiles;
    private int _numSubFolders;

    private FileSyncFolderTerminalStatus? _terminalStatus;
    private bool _removeFilesNotInSourceFailed;
    private bool _removeSubFoldersNotInSourceFailed;
    /// <summary>
    /// These flags say only that a limit or depth cut was applied; this type holds neither the
    /// limit nor the depth.
    /// </summary>
    private bool _skippedFilesDueToLimit;
    private bool _skippedSubFoldersDueToDepth;

    private List<FileSyncFileLog> _files;
    /// <summary>
    /// Same type as the parent, so the tree has no depth bound here. A recursive walk must test for
    /// null at every level because the constructor leaves this list unset.
    /// </summary>
    private List<FileSyncFolderLog> _subFolders;
    private bool _ignoreOnResync;
    private string _folderPath;
    private long _dataSynced;
    private DateTime? _startTime;
    private DateTime? _endTime;

    public FileSyncFolderLog()
    {
    }

    public string Name
    {
        get => _folderName;
        set => _folderName = value;
    }

    public int NumFiles
    {
        get => _numFiles;
        set => _numFiles = value;
    }

    public int NumSubFolders
    {
        get => _numSubFolders;
        set => _numSubFolders = value;
    }

    public FileSyncFolderTerminalStatus? TerminalStatus
    {
        get => _terminalStatus;
        set => _terminalStatus = value;
    }

    public bool RemoveFilesNotInSourceFailed
    {
        get => _removeFilesNotInSourceFailed;
        set => _removeFilesNotInSourceFailed = value;
    }

    public bool RemoveSubFoldersNotInSourceFailed
    {
        get => _removeSubFoldersNotInSourceFailed;
        set => _removeSubFoldersNotInSourceFailed = value;
    }

    public bool SkippedFilesDueToLimit
    {
        get => _skippedFilesDueToLimit;
        set => _skippedFilesDueToLimit = value;
    }

    public bool SkippedSubFoldersDueToDepth
    {
        get => _skippedSubFoldersDueToDepth;
        set => _skippedSubFoldersDueToDepth = value;
    }

    public List<FileSyncFileLog> Files
    {
        get => _files;
        set => _files = value;
    }

    public List<FileSyncFolderLog> SubFolders
    {
        get => _subFolders;
        set => _subFolders = value;
    }

    public bool IgnoreOnResync
    {
        get => _ignoreOnResync;
        set => _ignoreOnResync = value;
    }

    public string FolderPath
    {
        get => _folderPath;
        set => _folderPath = value;
    }

    public long DataSynced
    {
        get => _dataSynced;
        set => _dataSynced = value;
    }

    public DateTime? StartTime
    {
        get => _startTime;
        set => _startTime = value;
    }

    public DateTime? EndTime
    {
        get => _endTime;
        set => _endTime = value;
    }
}

public class FileSyncFileLog
{
    private string _fileName;
    /// <summary>
    /// Name and OriginalName are independent fields; nothing here fills one from the other.
    /// </summary>
    private string _originalName;

    private FileSyncFileTerminalStatus? _terminalStatus;
    private bool _ignoreOnResync;
    /// <summary>
    /// A long, so byte-sized totals above int's 2,147,483,647 still fit at file, folder and run
    /// level alike.
    /// </summary>
    private long _dataSynced;

    public FileSyncFileLog()
    {
    }

    public string Name
    {
        get => _fileName;
        set => _fileName = value;
    }

    public string OriginalName
    {
        get => _originalName;
        set => _originalName = value;
    }

    public FileSyncFileTerminalStatus? TerminalStatus
    {
        get => _terminalStatus;
        set => _terminalStatus = value;
    }

    public bool IgnoreOnResync
    {
        get => _ignoreOnResync;
        set => _ignoreOnResync = value;
    }

    public long DataSynced
    {
        get => _dataSynced;
        set => _dataSynced = value;
    }
}
