using System;
using System.Reflection;

namespace App
{
    /// <summary>Handle of the config sync runner type (its logger).</summary>
    internal sealed class ConfigSyncRunnerTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(ConfigSyncRunner).TypeHandle;
    }

    internal static partial class TypeResolver
    {
        /// <summary>Calls a method on a target with arguments (nested: as App.MethodInvoker it would hide the WinForms delegate).</summary>
        private sealed class MethodInvoker
        {
            internal static object Call(MethodInfo method, object target, object[] args) => method.Invoke(target, args);
        }
    }
}
