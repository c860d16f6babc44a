using System;

namespace App
{
    /// <summary>Type of the exception that marks a failure not worth retrying.</summary>
    internal sealed class DoNotRetryExceptionTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(Talnelia._360Sync.WindowsSync.DoNotRetryException).TypeHandle;
    }

    /// <summary>A mapping as one log line: its name and its source and destination folders.</summary>
    internal sealed class ConvertSyncStep
    {
        internal static string GetSyncStepLog(Talnelia._360Sync.WindowsSync.ConfigFileSyncMapping mapping) => string.Concat(mapping.Name, ": ", mapping.Source.FolderId, " -> ", mapping.Destination.FolderId);
    }

    /// <summary>The features the licence allows.</summary>
    internal sealed class StaticHolder047
    {
        internal static System.Collections.Generic.IList<Talnelia._360Sync.WindowsSync.FeatureSetManager.Feature> Invoke() => Talnelia._360Sync.WindowsSync.FeatureSetManager.AllowedFeatures();
    }

    /// <summary>Type every endpoint implements.</summary>
    internal sealed class ConfigTypeHandle2
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(IIntegrationSource).TypeHandle;
    }

    /// <summary>Base type of the endpoints that normalise paths.</summary>
    internal sealed class ReportTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(PathNormalizerBase).TypeHandle;
    }
}
