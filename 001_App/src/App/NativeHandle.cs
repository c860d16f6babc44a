/*
 * Wraps an unmanaged pointer as a SafeHandle and exposes typed reads and writes against it, each
 * delegating to a helper that receives the raw handle. The handle's own address serves as offset
 * zero: the plain overloads act at the start, and the "At" overloads or offset parameters act at a
 * byte distance from it. Size is recorded at construction and only reported back; offsets and
 * lengths are passed on as given. Whether the handle is released on dispose is decided once, in
 * the constructor chain.
 */
using System;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// The base class counts a handle of 0 or -1 as invalid, and releasing it is left to
    /// subclasses.
    /// </summary>
    internal abstract class NativeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Set only through the size-taking constructors; the ownsHandle-only constructor leaves it
        /// at 0.
        /// </summary>
        private readonly int size;

        protected NativeHandle(bool ownsHandle) : base(ownsHandle)
        {
        }

        /// <summary>
        /// Ownership comes from a flag lookup rather than a caller argument: any nonzero result
        /// makes this handle owning.
        /// </summary>
        protected NativeHandle(int size) : this(FeatureFlags.Get(23296) != 0)
        {
            this.size = size;
        }

        /// <summary>
        /// Ownership is fixed by the chained constructor before the existing pointer is stored with
        /// SetHandle.
        /// </summary>
        protected NativeHandle(IntPtr existingHandle, int size) : this(size)
        {
            SetHandle(existingHandle);
        }

        public int Size
        {
            get
            {
                return size;
            }
        }

        public void Write(byte[] source, int startIndex, int length)
        {
            BytesToPointerCopier.Invoke(source, startIndex, handle, length);
        }

        public void Write(char[] source, int startIndex, int length)
        {
            CharsToPointerCopier.Invoke(source, startIndex, handle, length);
        }

        public void Write(char[] source, int startIndex, int length, int offset)
        {
            // The target address is the handle read as a 64-bit number plus offset, so a handle at
            // 0x1000 with offset 16 writes at 0x1010.
            CharsToPointerCopier.Invoke(source, startIndex, new IntPtr(PointerToInt64Converter.Invoke(ref handle) + offset), length);
        }

        public byte[] Read(int startIndex, int length)
        {
            // An invalid handle yields null rather than an empty array, so callers must check for
            // null.
            if (InvalidHandleCheck.IsInvalid(this))
            {
                return null;
            }
            // The array is sized startIndex + length and both are given to the copier, so
            // startIndex 4 and length 8 give a 12-byte array whose first 4 bytes stay zero.
            byte[] buffer = ByteArrayFactory.CreateByteArray(startIndex + length);
            PointerToBytesCopier.Invoke(handle, buffer, startIndex, length);
            return buffer;
        }

        public void Write(int offset, short value)
        {
            ShortAtOffsetWriter.Invoke(handle, offset, value);
        }

        public void Write(int offset, char value)
        {
            CharAtWriter.Invoke(handle, offset, value);
        }

        public void Write(char value)
        {
            CharAtStartWriter.Invoke(handle, value);
        }

        public void Write(short value)
        {
            ShortAtStartWriter.Invoke(handle, value);
        }

        public void WriteInt16At(int offset, short value)
        {
            ShortAtOffsetWriter.Invoke(handle, offset, value);
        }

        public void WriteInt16(int value)
        {
            CompressionLevel.Invoke(handle, value);
        }

        public void WriteInt64At(int offset, long value)
        {
            LongAtWriter.Invoke(handle, offset, value);
        }

        public void WriteInt64(long value)
        {
            LongAtStartWriter.Invoke(handle, value);
        }

        public void WriteByteAt(int offset, byte value)
        {
            ByteAtWriter.Invoke(handle, offset, value);
        }

        public void WriteByte(byte value)
        {
            ByteAtStartWriter.Invoke(handle, value);
        }

        public void WritePointerAt(int offset, IntPtr value)
        {
            PointerAtWriter.Invoke(handle, offset, value);
        }

        public void WritePointer(IntPtr value)
        {
            PointerAtStartWriter.Invoke(handle, value);
        }

        public byte ReadByte()
        {
            return ByteAtStartReader.Invoke(handle);
        }

        public byte ReadByteAt(int offset)
        {
            return ByteAtReader.Invoke(handle, offset);
        }

        public short ReadInt16()
        {
            return ShortAtStartReader.Invoke(handle);
        }

        public short ReadInt16At(int offset)
        {
            return ShortAtOffsetReader.Invoke(handle, offset);
        }

        public int ReadInt32()
        {
            return IntAtStartReader.Invoke(handle);
        }

        public int ReadInt32At(int offset)
        {
            return IntAtReader.Invoke(handle, offset);
        }

        public long ReadInt64()
        {
            return IntPtrToInt64Converter.Invoke(handle);
        }

        public long ReadInt64At(int offset)
        {
            return LongAtReader.Invoke(handle, offset);
        }

        public IntPtr ReadIntPtr()
        {
            return PointerAtStartReader.Invoke(handle);
        }

        public IntPtr ReadIntPtrAt(int offset)
        {
            return PointerAtReader.Invoke(handle, offset);
        }

        public void WriteBool(object structure, bool deleteOld)
        {
            // The structure and deleteOld flag are passed through unchanged to the copier.
            StructureToPointerCopier.Invoke(structure, handle, deleteOld);
        }

        public T ReadStructAt<T>(int offset)
        {
            // The runtime type is resolved from T's type handle, and the returned object is cast
            // to T, so a mismatched result throws InvalidCastException at the cast.
            return (T)PointerToStructureReader.Invoke(new IntPtr(PointerToInt64Converter.Invoke(ref handle) + offset), TypeResolver2.Invoke(typeof(T).TypeHandle));
        }

        public string ReadAnsiStringAt(int offset)
        {
            return AnsiStringReader.Invoke(new IntPtr(PointerToInt64Converter.Invoke(ref handle) + offset));
        }

        public string ReadString()
        {
            return AnsiStringReader.Invoke(handle);
        }

        public string ReadStringRange(int offset, int length)
        {
            // Uses the same handle-plus-offset address as the other offset readers, with length
            // passed on to bound the string read.
            return StringRangeReader.Invoke(new IntPtr(PointerToInt64Converter.Invoke(ref handle) + offset), length);
        }
    }
}
