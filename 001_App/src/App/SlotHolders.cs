using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Talnelia._360Sync.Platform;
namespace App
{
    /// <summary>Id of a file's metadata.</summary>
    internal sealed class FileMetadata2IdReader
    {
        internal static string Invoke(FileMetadata2 metadata) => metadata.Id;
        internal static string Access(FileMetadata2 metadata) => metadata.Id;
        internal static string Apply(FileMetadata2 metadata) => metadata.Id;
    }

    /// <summary>Connection settings of a Vault subfolders request.</summary>
    internal sealed class GetSubFoldersInputSettingsReader
    {
        internal static VaultConnectionSettings Invoke(VaultBridge.GetSubFoldersInput input) => input.Settings;
    }

    /// <summary>Ends the initialization of a picture box.</summary>
    internal sealed class PictureBoxInitEnder
    {
        internal static void Invoke(PictureBox box) => ((ISupportInitialize)box).EndInit();
    }

    /// <summary>Id and name of a ProjectSight project.</summary>
    internal sealed class SlotHolder021
    {
        internal static string Invoke(ConnectionSummary project) => project.Id;
        internal static string GetId(ConnectionSummary project) => project.Id;
        internal static string GetName(ConnectionSummary project) => project.Name;
    }

    /// <summary>Sets the scope of an OAuth token.</summary>
    internal sealed class OAuthToken3ScopeSetter
    {
        internal static void Invoke(OAuthToken3 token, string scope) => token.Scope = scope;
    }

    /// <summary>Case-insensitive ordinal string comparer.</summary>
    internal sealed class OrdinalIgnoreCaseComparerReader
    {
        internal static System.StringComparer Invoke() => System.StringComparer.OrdinalIgnoreCase;
        internal static System.StringComparer Call() => System.StringComparer.OrdinalIgnoreCase;
        internal static System.StringComparer Run() => System.StringComparer.OrdinalIgnoreCase;
    }

    /// <summary>Size of a Procore file version.</summary>
    internal sealed class FileVersion2SizeReader
    {
        internal static long Invoke(FileVersion2 version) => version.size;
    }

    /// <summary>Random number within a range.</summary>
    internal sealed class RandomRangeNumberPicker
    {
        internal static int Invoke(Random random, int minValue, int maxValue) => random.Next(minValue, maxValue);
    }

    /// <summary>New empty object list.</summary>
    internal sealed class ObjectListFactory
    {
        internal static List<object> Invoke() => new List<object>();
        internal static List<object> Call() => new List<object>();
        internal static List<object> Run() => new List<object>();
        internal static List<object> Create() => new List<object>();
    }

    /// <summary>New empty drawing revision list.</summary>
    internal sealed class DrawingRevisionListFactory
    {
        internal static List<DrawingRevision> Call() => new List<DrawingRevision>();
    }

    /// <summary>Current directory of the process.</summary>
    internal sealed class CurrentDirectoryReader
    {
        internal static string Invoke() => Environment.CurrentDirectory;
    }

    /// <summary>Parent folder id of a Procore folder request.</summary>
    internal sealed class ProcoreSubFoldersInputParentFolderIdReader
    {
        internal static string Invoke(ProcoreBridge.GetSubFoldersInput input) => input.ParentFolderId;
    }

    /// <summary>Sets a nullable date to a value.</summary>
    internal sealed class NullableDateSetter
    {
        internal static void Call(ref DateTime? date, DateTime value) => date = new DateTime?(value);
    }

    /// <summary>Sets the id of a project file.</summary>
    internal sealed class ProjectFileIdSetter
    {
        internal static void Invoke(ProjectFile file, long id) => file.id = id;
    }

    /// <summary>Resource manager of the image resources.</summary>
    internal sealed class ImageResourcesResourceManagerReader
    {
        internal static ResourceManager GetResourceManager() => ImageResources.ResourceManager;
    }

    /// <summary>API secret of a file transfer request.</summary>
    internal sealed class FileTransferRequestApiSecretReader
    {
        internal static string Invoke(FileTransferRequest request) => request.ApiSecret;
    }
}
