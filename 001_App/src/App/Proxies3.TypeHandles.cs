using System;
using Talnelia._360Sync.Platform.DataSources;
namespace App
{
    /// <summary>Handle of the blob storage connection type.</summary>
    internal sealed class PolicyTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(BlobStorageService).TypeHandle;
    }

    /// <summary>Handle of the field client connection type.</summary>
    internal sealed class ProgressReporterTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(BimFieldClient).TypeHandle;
    }


    /// <summary>Handle of the plan client connection type.</summary>
    internal sealed class ProviderTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(PlangridClient).TypeHandle;
    }

    /// <summary>Handle of the vault connection type.</summary>
    internal sealed class ProviderTypeHandle2
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(VaultConnectionHandle).TypeHandle;
    }


    /// <summary>Handle of the text type.</summary>
    internal sealed class StringTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(string).TypeHandle;
    }


    /// <summary>Handle of the file share endpoint type.</summary>
    internal sealed class TypeHandleProviderEight
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(FileSyncIntegration).TypeHandle;
    }

    /// <summary>Handle of the response handler type (binder context).</summary>
    internal sealed class TypeHandleProviderOne
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ApiResponseHandler).TypeHandle;
    }

    /// <summary>Handle of the drawing sync type (binder context).</summary>
    internal sealed class TypeHandleProviderSix
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(DrawingSyncService).TypeHandle;
    }

    /// <summary>Handle of the S3 endpoint type.</summary>
    internal sealed class TypeHandleProviderTen
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(S3FileStore).TypeHandle;
    }

    /// <summary>Handle of the Egnyte endpoint type.</summary>
    internal sealed class TypeHandleProviderThree
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(EgnyteIntegration2).TypeHandle;
    }

    /// <summary>Handle of the project client type.</summary>
    internal sealed class ProjectSightClientTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ProjectSightClient).TypeHandle;
    }


}
