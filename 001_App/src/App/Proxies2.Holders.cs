using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
namespace App
{
    /// <summary>Shared default folder mapping slot (null until set).</summary>
    internal sealed class FolderMappingHolder
    {
        internal static SyncIndexFolderMapping FolderMapping;
    }

    /// <summary>Shared default folder mapping list slot (null until set).</summary>
    internal sealed class FolderMappingListHolder
    {
        internal static List<SyncIndexFolderMapping> FolderMappings;
    }

    /// <summary>Shared response callback slot passed to requests (null until set).</summary>
    internal sealed class HttpResponseMessageActionHolder
    {
        internal static Action<HttpResponseMessage, string> Value;
    }

    /// <summary>Shared image slot (null until set).</summary>
    internal sealed class ImageHolder
    {
        internal static Image Image;
    }

    /// <summary>Shared id sequence slot (null until set).</summary>
    internal sealed class IntEnumerableHolder
    {
        internal static IEnumerable<int> Ids;
    }

    /// <summary>Shared JSON object slot (null until set).</summary>
    internal sealed class JObjectHolder
    {
        internal static JObject JObject;
    }

    /// <summary>Shared list slot compared by reference (null until set).</summary>
    internal sealed class ListHolder
    {
        internal static object Value;
    }

    /// <summary>Shared logger slot used when there is no session (null until set).</summary>
    internal sealed class LoggerHolder2
    {
        internal static Logger Log;
    }

    /// <summary>Shared login response slot (null until set).</summary>
    internal sealed class LoginResponseDefaults
    {
        internal static TokenResponse4 Default;
    }

    /// <summary>Shared name lookup slot (null until set).</summary>
    internal sealed class LookupDefaults
    {
        internal static Dictionary<string, string> Names;
    }

    /// <summary>Shared submittal slot (null until set).</summary>
    internal sealed class ManagerHolder
    {
        internal static Submittal Manager;
    }

    /// <summary>Shared method slot (null until set).</summary>
    internal sealed class MethodHolder
    {
        internal static MethodInfo Method;
    }

    /// <summary>Shared mutex slot (null until set).</summary>
    internal sealed class MutexHolder
    {
        internal static Mutex Mutex;
    }

    /// <summary>Shared "no file" slot (null until set).</summary>
    internal sealed class NoFile
    {
        internal static ProjectFile Value;
    }

    /// <summary>Shared "no headers" slot (null until set).</summary>
    internal sealed class NoHeaders
    {
        internal static Dictionary<string, string> Value;
    }

    /// <summary>Shared "no configuration" slot (null until set).</summary>
    internal sealed class NullConfigHolder
    {
        internal static Talnelia._360Sync.WindowsSync.ConfigFileSync Value;
    }

    /// <summary>Shared file reference slot (null until set).</summary>
    internal sealed class OpaqueHolderG
    {
        internal static FileRef Target;
    }

    /// <summary>Shared file version slot (null until set).</summary>
    internal sealed class OpaqueHolderK
    {
        internal static FileVersion Context;
    }
}
