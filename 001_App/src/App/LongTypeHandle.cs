/*
 * Returns the runtime type handle of System.Int64, the long type.
 */
using System;
namespace App
{
    internal sealed class LongTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(long).TypeHandle;
    }
}
