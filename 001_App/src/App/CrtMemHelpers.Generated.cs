/*
 * Manages unmanaged memory: marshalling structures to and from pointers, allocating and freeing
 * HGlobal blocks tracked as pointer and size pairs, ANSI strings and arrays of fixed-size
 * elements. ReleaseHandle is the shared free step: FreeHandle and TryAllocString both call it
 * before putting a new block in place. A pointer from AllocHandle, FreeHandle or TryAllocString
 * belongs to the caller until it is passed to ReleaseHandle.
 */
using System;
namespace App
{
    internal static class NativeMemory
    {
        const int DefaultBufferSize = 0x100;
        public static T
        PtrToStructure<T>(System.IntPtr
        pointer)
        {
            return
            (T)PointerToStructureReader.Invoke(
            pointer,
            TypeResolver2.Invoke(typeof(T)
            .TypeHandle));
        }
        public static System.IntPtr
        AllocHandle(object value)
        {
            // The block is sized by SizeOfProvider for value, then value is copied into it; the
            // FeatureFlags argument is passed straight to StructureToPointerCopier.
            var pointer = HGlobalAllocator.Invoke(
                SizeOfProvider.Invoke(
                    value));
            StructureToPointerCopier.Invoke(
            value, pointer,
            FeatureFlags.Get(
            0xCA0C) != 0);
            return pointer;
        }
        public static void
        FreeHandle(ref System.IntPtr
        pointer, ref uint size)
        {
            // After the release a new block is always allocated, so the caller still owns a live
            // pointer and must release it later.
            ReleaseHandle(ref
            pointer, ref size);
            // size is reset only when the release left it at zero; a pointer that was already zero
            // leaves size unchanged.
            if (size == 0u)
            {
                size = (uint)
                FeatureFlags.Get(0xCA10);
            }
            pointer =
            HGlobalAllocator.Invoke(
            FeatureFlags.Get(0xCA14));
        }
        public static void
        ReleaseHandle(ref System.IntPtr
        pointer, ref uint size)
        {
            // Only a pointer accepted by PointerInequality against IntPtr.Zero is freed and cleared,
            // so a second release does nothing.
            if (PointerInequality.Invoke(
            pointer, System.IntPtr.Zero))
            {
                HGlobalReleaser.Invoke(
                pointer);
                pointer = System.IntPtr.Zero;
                size =
                (uint)FeatureFlags.Get(0xCA18);
            }
        }
        public static
        string ReadString(System.IntPtr pointer)
        {
            return AnsiStringReader.Invoke(
            pointer);
        }
        public static bool
        TryAllocString(ref System.IntPtr pointer,
        ref uint size, string value =
        null)
        {
            // The current contents are read before any release so they can be compared with the
            // requested string.
            var current =
            ReadString(pointer);
            // When FlagChecker matches value against string.Empty, DefaultPath.Value is used
            // instead.
            if (FlagChecker.Invoke(
            value, string.Empty))
            {
                value =
                DefaultPath.Value;
            }
            // Only differing contents cause a release and reallocation; a null value leaves the
            // pointer zeroed.
            if (StringOrderComparer.Invoke(current,
            value) != 0)
            {
                ReleaseHandle(ref pointer, ref
                size);
                if (value != null)
                {
                    pointer =
                    AnsiHGlobalAllocator.Invoke(
                    value);
                    // Worked case: "abc" gives size 3 plus the FeatureFlags amount.
                    size = (uint)
                    (StringLengthReader.Call(
                    value) +
                    FeatureFlags.Get(0xCA1C));
                }
                return FeatureFlags.Get(
                0xCA20) != 0;
            }
            return FeatureFlags.Get(
            0xCA24) != 0;
        }
        public static TResult[]
        ReadArray<TSource, TResult>(System.IntPtr
        pointer, int
        count) where TSource : System.IConvertible
        {
            var result = new
            TResult[count];
            // Every element is assumed to occupy exactly TypeSizeReader's size for TSource, with
            // no padding between elements.
            int elementSize = TypeSizeReader.Invoke(
            TypeResolver2.Invoke(typeof(TSource)
            .TypeHandle));
            for (int i = FeatureFlags.Get(
                 0xCA28); i < count;
            i += FeatureFlags.Get(0xCA2C))
            {
                // The address is base plus i times elementSize, computed in int before widening;
                // for example, elementSize 4 and i 2 read at base plus 8.
                var element = PtrToStructure<TSource>(new
                System.IntPtr(
                PointerToInt64Converter.Invoke(ref
                pointer) + (i * elementSize)));
                // Each element is converted to TResult through ValueTypeChanger.
                result[i] = (TResult)ValueTypeChanger.Invoke(element,
                TypeResolver2.Invoke(typeof(TResult)
                .TypeHandle));
            }
            return result;
        }
        public static T[]
        ReadArray<T>(System.IntPtr
        pointer, int
        count)
        {
            var result = new
            T[count];
            int elementSize = TypeSizeReader.Invoke(
            TypeResolver2.Invoke(typeof(T)
            .TypeHandle));
            int i;
            // One IntPtr is reused and repointed for each element rather than a new one being
            // built per iteration.
            System.IntPtr element = default;
            for (i = FeatureFlags.Get(
                 0xCA30); i < count;
            i += FeatureFlags.Get(0xCA34))
            {
                PointerSetter.Invoke(ref element,
                PointerToInt64Converter.Invoke(ref
                pointer) + (i * elementSize));
                result[i] = PtrToStructure<T>(element);
            }
            return result;
        }
    }
}
