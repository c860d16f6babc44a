using System;
using System.Security;
using WelvaVia.Logging;

namespace App
{
    /// <summary>Runs an action over the log's file appenders that pass a filter.</summary>
    internal sealed class SingletonHolder66
    {
        internal static bool InvokeStub(Action<object> forEach, Predicate<object> where) => Logger.ForEachFileAppender(forEach, where);
    }

    /// <summary>The device part of the machine's system information.</summary>
    internal sealed class InstanceHolder13313
    {
        internal static string Invoke() => Environment.UserDomainName;
    }

    /// <summary>Text substitutions of the stored connection texts.</summary>
    internal sealed partial class IntegrationBuilder
    {
        internal static string ReplaceToken(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
        internal static string EncodeSegment(string text, string plain, string encoded) => text.Replace(plain, encoded);
        internal static string DecodeSegment(string text, string plain, string encoded) => text.Replace(encoded, plain);
        internal static string Invoke(string text, string separator) => text.Trim(separator.ToCharArray());
        internal static string TransformUrl(string text, string key, bool encrypt, bool decrypt) => encrypt ? Text2.Encrypt(text, key, "") : decrypt ? Text2.Decrypt(text, key, "") : text;
    }
}

namespace App
{
    /// <summary>Type of the exception that marks a failure not worth retrying.</summary>
    internal sealed class DoNotRetryExceptionTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(Talnelia._360Sync.WindowsSync.DoNotRetryException).TypeHandle;
    }
}

namespace App
{
    /// <summary>A mapping as one log line: its name and its source and destination folders.</summary>
    internal sealed class ConvertSyncStep
    {
        internal static string GetSyncStepLog(Talnelia._360Sync.WindowsSync.ConfigFileSyncMapping mapping) => string.Concat(mapping.Name, ": ", mapping.Source.FolderId, " -> ", mapping.Destination.FolderId);
    }
}

namespace App
{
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
