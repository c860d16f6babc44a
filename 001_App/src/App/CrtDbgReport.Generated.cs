/*
 * Resolves a Type by name by probing several assembly locations, and offers reflection helpers
 * that call methods and read or write members by name. ResolveType tries the entry assembly
 * location, the given path, the AssemblyLocation value and the current directory, in that order,
 * and stops at the first TryResolve that returns true. Each path attempt loads the file only when
 * FileChecker accepts it, then passes the assembly to the Assembly overload, which does the
 * lookup. Most success and failure results come from FeatureFlags lookups, not literals. The
 * InvokeStatic overloads build a target object and delegate to InvokeMethod.
 */
using System;
namespace App
{
    internal static partial class TypeResolver
    {
        public static Type ResolveType(string typeName, string assemblyPath)
        {
            // Starting from EmptyType.Value means an unresolved name returns that value rather
            // than null.
            Type type =
            EmptyType.Value;
            if (!TryResolve(
            EntryAssemblyLocationReader.Invoke(),
            typeName, ref type))
            {
                if (!TryResolve(assemblyPath,
                typeName, ref type))
                {
                    if (!TryResolve(
                    AssemblyLocation.Invoke(),
                    typeName, ref type))
                    {
                        // The last attempt's result is not used; type already holds whatever any
                        // attempt assigned.
                        bool resolved = TryResolve(
                        CurrentDirectoryReader.Invoke(),
                        typeName, ref type);
                    }
                }
            }
            return type;
        }
        static bool TryResolve(string assemblyPath,
        string typeName, ref Type type)
        {
            // Exceptions from the file check or the load are swallowed so the chain can move on to
            // the next location.
            try
            {
                if (FileChecker.Invoke(
                assemblyPath))
                {
                    return TryResolve(
                    AssemblyLoader.Invoke(assemblyPath),
                    typeName, ref type);
                }
            }
            catch { }
            // A rejected path or a failed load ends here, with the outcome read from FeatureFlags.
            return FeatureFlags.Get(0xC9EC)
            != 0;
        }
        static bool TryResolve(System.Reflection.Assembly
        assembly, string typeName, ref Type
        type)
        {
            // Lookup runs only when AssemblyInequalityChecker accepts the assembly against
            // AssemblyHolder.Value; otherwise type is left unchanged.
            if (AssemblyInequalityChecker.Invoke(
            assembly,
            AssemblyHolder.Value))
            {
                try
                {
                    // type is assigned before the TypeAssignability check, so the lookup result is
                    // kept even when that check makes the attempt report failure.
                    type =
                    AssemblyTypeLookup.Call(
                    assembly, typeName,
                    FeatureFlags.Get(0xC9F0)
                    != 0, FeatureFlags.Get(
                    0xC9F4) != 0);
                    return TypeAssignability.Invoke(
                    type,
                    EmptyType.Value);
                }
                catch { }
            }
            return FeatureFlags.Get(0xC9F8)
            != 0;
        }
        [Serializable]
        sealed class
        TypeCache<T>
        {
            /// <summary>
            /// Public and mutable, and shared by every instance of the same closed
            /// TypeCache&lt;T&gt;.
            /// </summary>
            public static System.Converter<object, Type> ObjectToType;
            public static readonly TypeCache<T> Instance =
            new TypeCache<T>();
            public TypeCache()
            { }
            /// <summary>
            /// A non-null value yields its runtime type through ObjectTypeReader; null yields the
            /// type resolved from ObjectTypeHandles' object handle.
            /// </summary>
            internal Type GetTypeOf(object
            value)
            {
                if (value != null)
                {
                    return ObjectTypeReader.Call(
                    value);
                }
                return TypeResolver2.Invoke(
                ObjectTypeHandles.GetObjectTypeHandle());
            }
        }
        public static T
        InvokeStatic<T>(Type
        type, string methodName, params
        object[] args)
        {
            // Type.GetTypeArray throws on a null element in args, so null arguments cannot be
            // passed through this overload.
            return
            InvokeMethod<T>(
            TypeConverter.Invoke(type),
            methodName, Type.GetTypeArray(args), args);
        }
        public static T
        InvokeStatic<T>(Type
        type, object[] constructorArgs, string
        methodName, params object[] args)
        {
            // A new target is built from constructorArgs on every call, so no instance state
            // survives between calls.
            return
            InvokeMethod<T>(
            InstanceFactory.Invoke(type,
            constructorArgs), methodName, Type.GetTypeArray(args), args);
        }
        public static T
        InvokeMethod<T>(object
        target, string methodName, Type[]
        parameterTypes, object[] args)
        {
            // The method is looked up on the target's runtime type with the exact argument types;
            // a null target takes MethodHolder.Method, the same value the next check compares
            // against.
            var method =
            target != null ?
            MethodLookup.Call(
            ObjectTypeReader.Invoke(target),
            methodName, parameterTypes) :
            MethodHolder.Method;
            if (MethodInfoInequality.Invoke(method,
            MethodHolder.Method))
            {
                // The raw return value is converted to T through ValueTypeChanger, using the type
                // resolved from T's handle.
                return (T)ValueTypeChanger.Invoke(
                MethodInvoker.Call(method, target,
                args),
                TypeResolver2.Invoke(typeof(T)
                .TypeHandle));
            }
            // Reached when no distinct method was found; the caller gets default(T) and cannot
            // tell this apart from a real default result.
            return default;
        }
        public static T
        GetMemberValue<T>(object
        target, string memberName,
        T defaultValue = default)
        {
            // A null target or any exception during lookup, invocation or conversion returns
            // defaultValue.
            if (target != null)
            {
                // Binding flags come from FeatureFlags; no binder or arguments are passed, and
                // CultureInfoHolder.Value supplies the culture.
                try { return (T)ValueTypeChanger.Invoke(
                    TypeMemberInvoker.Call(
                        ObjectTypeReader.Call(
                            target), memberName,
                        (System.Reflection.BindingFlags)
                        FeatureFlags.Get(0xC9FC),
                        null, target, null,
                        CultureInfoHolder.Value),
                    TypeResolver2.Invoke(
                        typeof(T).TypeHandle)); }
                catch { }
            }
            return defaultValue;
        }
        public static void
        SetMemberValue<T>(object
        target, string memberName,
        T value)
        {
            // All failures are swallowed and a null target does nothing, so callers get no signal
            // that the write failed.
            try
            {
                if (target != null)
                {
                    var type = ObjectTypeReader.Invoke(target);
                    var flags = (System.Reflection.BindingFlags)
                    FeatureFlags.Get(0xCA00);
                    // Both the argument count and the slot that receives value come from
                    // FeatureFlags.
                    var args = ArrayFactory.Create(
                    FeatureFlags.Get(0xCA04));
                    args[FeatureFlags.Get(0xCA08)] = value;
                    TypeMemberInvoker.Call(
                    type,
                    memberName, flags, null,
                    target, args, CultureInfoHolder.Value);
                }
            }
            catch { }
        }
    }
}
