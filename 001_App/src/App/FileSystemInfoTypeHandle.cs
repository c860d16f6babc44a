/*
 * Returns the runtime type handle of the Alphaleonis.Win32.Filesystem FileSystemInfo type.
 */
using Alphaleonis.Win32.Filesystem;
using System;
namespace App
{
    internal sealed class FileSystemInfoTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(FileSystemInfo).TypeHandle;
    }
}
