using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform.Extension;
namespace App
{
    /// <summary>Opens a file for reading.</summary>
    internal sealed class PrinterQueue2
    {
        internal static FileStream Call(string path) => File.OpenRead(path);
    }

    /// <summary>Array of project files.</summary>
    internal sealed class ProjectFileArrayConverter
    {
        internal static ProjectFile[] Invoke(List<ProjectFile> files) => files.ToArray();
    }

    /// <summary>New empty list of project records.</summary>
    internal sealed class ProjectListFactory
    {
        internal static List<ProjectRecord> Invoke() => new List<ProjectRecord>();
    }

    /// <summary>New string map using the given comparer.</summary>
    internal sealed class ProjectNumberMap
    {
        internal static Dictionary<string, string> Call(IEqualityComparer<string> comparer) => new Dictionary<string, string>(comparer);
    }


    /// <summary>New empty list of submittal responses.</summary>
    internal sealed class ResponseListFactory
    {
        internal static List<SubmittalResponse> Call() => new List<SubmittalResponse>();
    }

    /// <summary>Joins values with a separator.</summary>
    internal sealed class TextJoiner
    {
        internal static string Create(string separator, string[] values) => string.Join(separator, values);

        internal static string Invoke(string separator, string[] values) => string.Join(separator, values);
    }

    /// <summary>Wraps a connected client as an integration connection.</summary>
    internal sealed class IntegrationConnectionFactory
    {
        internal static IntegrationConnection Call(object connection, string userId, string connectionId, string version) => new IntegrationConnection(connection, userId, connectionId, version);

        internal static IntegrationConnection Invoke(object connection, string userId, string connectionId, string version) => new IntegrationConnection(connection, userId, connectionId, version);
    }

    /// <summary>New empty selector cache.</summary>
    internal sealed class SelectorCacheFactory
    {
        internal static ArtifactResolver.SelectorCache Invoke() => new ArtifactResolver.SelectorCache();
    }

    /// <summary>New default serializer settings.</summary>
    internal sealed class SerializerSettingsFactory
    {
        internal static JsonSerializerSettings Call() => new JsonSerializerSettings();

        internal static JsonSerializerSettings Create() => new JsonSerializerSettings();

        internal static JsonSerializerSettings Wrap() => new JsonSerializerSettings();

        internal static JsonSerializerSettings Invoke() => new JsonSerializerSettings();
    }

    /// <summary>New empty text builder.</summary>
    internal sealed partial class RuntimeInfo
    {
        internal static StringBuilder Invoke() => new StringBuilder();

        internal static StringBuilder Call() => new StringBuilder();
    }


    /// <summary>New text set using the given comparer.</summary>
    internal sealed class StringSetFactory
    {
        internal static HashSet<string> Create(IEqualityComparer<string> comparer) => new HashSet<string>(comparer);
    }


    /// <summary>New text array of a length.</summary>
    internal sealed class StringArrayFactory
    {
        internal static string[] CreateStringArray(int length) => new string[length];
    }

    /// <summary>New empty folder item list.</summary>
    internal sealed class StorageItemListFactory
    {
        internal static List<StorageItem> Create() => new List<StorageItem>();
    }
}
