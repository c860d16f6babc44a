using System;
namespace App
{
    /// <summary>Type of a runtime type handle.</summary>
    internal sealed class TypeResolver2
    {
        internal static Type Invoke(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);
        internal static Type Call(RuntimeTypeHandle handle) => Invoke(handle);
        internal static Type FromHandle(RuntimeTypeHandle handle) => Invoke(handle);
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Invoke(handle);
    }
}
