/*
 * Describes one file as a flat set of read-write properties on top of ItemBase, each backed by its
 * own field with no validation, conversion or change notification. Values arrive only through the
 * setters, so any relation between members, such as size in bytes versus kilobytes or expiry date
 * versus days, holds only if the code that fills the object keeps it.
 */
using System;

#nullable enable
namespace App
{
  internal sealed class FileEntry : ItemBase
  {
    private string hash;
    private string virusStatus;
    private string name;
    private string fileName;
    private FileItem.FolderReference parent;
    private DateTime creationDate;
    private DateTime expirationDate;
    private string description;
    private long diskSpaceLimit;
    private bool isHidden;
    private int bandwidthLimitInMB;
    private long fileSizeInKB;
    private string path;
    private string creatorFirstName;
    private string creatorLastName;
    private int expirationDays;
    private long fileSizeBytes;
    private string previewStatus;
    private long maxPreviewSize;
    private bool hasPendingDeletion;
    private string associatedFolderTemplateId;
    private bool isTemplateOwned;
    private bool hasPermissionInfo;
    private int state;
    private string streamId;
    private string creatorNameShort;
    private bool hasMultipleVersions;
    private bool hasPendingAsyncOp;
    private string id;

    public string? Hash
    {
      get => this.hash;
      set => this.hash = value;
    }

    public string? VirusStatus
    {
      get => this.virusStatus;
      set => this.virusStatus = value;
    }

    public string? Name
    {
      get => this.name;
      set => this.name = value;
    }

    public string? FileName
    {
      get => this.fileName;
      set => this.fileName = value;
    }

    /// <summary>
    /// Holds a FileItem.FolderReference rather than a FileItem, and the nullable annotation allows
    /// it to be absent.
    /// </summary>
    public FileItem.FolderReference? Parent
    {
      get => this.parent;
      set => this.parent = value;
    }

    /// <summary>
    /// CreationDate and ExpirationDate are plain DateTime values, so an unset one reads as
    /// DateTime.MinValue rather than null, and no DateTimeKind is enforced.
    /// </summary>
    public DateTime CreationDate
    {
      get => this.creationDate;
      set => this.creationDate = value;
    }

    public DateTime ExpirationDate
    {
      get => this.expirationDate;
      set => this.expirationDate = value;
    }

    public string? Description
    {
      get => this.description;
      set => this.description = value;
    }

    public long DiskSpaceLimit
    {
      get => this.diskSpaceLimit;
      set => this.diskSpaceLimit = value;
    }

    public bool IsHidden
    {
      get => this.isHidden;
      set => this.isHidden = value;
    }

    public int BandwidthLimitInMB
    {
      get => this.bandwidthLimitInMB;
      set => this.bandwidthLimitInMB = value;
    }

    /// <summary>
    /// FileSizeInKB and FileSizeBytes are stored separately and neither setter updates the other,
    /// so a 2048-byte file shows FileSizeInKB as 2 only if the caller sets both.
    /// </summary>
    public long FileSizeInKB
    {
      get => this.fileSizeInKB;
      set => this.fileSizeInKB = value;
    }

    public string? Path
    {
      get => this.path;
      set => this.path = value;
    }

    /// <summary>
    /// Unlike most strings here, CreatorFirstName, CreatorLastName and Id carry no nullable
    /// annotation, but the class assigns them nothing itself, so they start as null.
    /// </summary>
    public string CreatorFirstName
    {
      get => this.creatorFirstName;
      set => this.creatorFirstName = value;
    }

    public string CreatorLastName
    {
      get => this.creatorLastName;
      set => this.creatorLastName = value;
    }

    /// <summary>
    /// ExpirationDays is independent of ExpirationDate, and setting one does not recompute the
    /// other.
    /// </summary>
    public int ExpirationDays
    {
      get => this.expirationDays;
      set => this.expirationDays = value;
    }

    public long FileSizeBytes
    {
      get => this.fileSizeBytes;
      set => this.fileSizeBytes = value;
    }

    public string? PreviewStatus
    {
      get => this.previewStatus;
      set => this.previewStatus = value;
    }

    public long MaxPreviewSize
    {
      get => this.maxPreviewSize;
      set => this.maxPreviewSize = value;
    }

    public bool HasPendingDeletion
    {
      get => this.hasPendingDeletion;
      set => this.hasPendingDeletion = value;
    }

    /// <summary>
    /// AssociatedFolderTemplateID and IsTemplateOwned are set independently, so a non-null template
    /// id does not make IsTemplateOwned true.
    /// </summary>
    public string? AssociatedFolderTemplateID
    {
      get => this.associatedFolderTemplateId;
      set => this.associatedFolderTemplateId = value;
    }

    public bool IsTemplateOwned
    {
      get => this.isTemplateOwned;
      set => this.isTemplateOwned = value;
    }

    public bool HasPermissionInfo
    {
      get => this.hasPermissionInfo;
      set => this.hasPermissionInfo = value;
    }

    /// <summary>
    /// State is a bare int, and the class gives its values no names or range check.
    /// </summary>
    public int State
    {
      get => this.state;
      set => this.state = value;
    }

    public string? StreamID
    {
      get => this.streamId;
      set => this.streamId = value;
    }

    public string? CreatorNameShort
    {
      get => this.creatorNameShort;
      set => this.creatorNameShort = value;
    }

    public bool HasMultipleVersions
    {
      get => this.hasMultipleVersions;
      set => this.hasMultipleVersions = value;
    }

    public bool HasPendingAsyncOp
    {
      get => this.hasPendingAsyncOp;
      set => this.hasPendingAsyncOp = value;
    }

    public string Id
    {
      get => this.id;
      set => this.id = value;
    }
  }
}
