/*
 * Returns the runtime type handle of System.MulticastDelegate.
 */
using System;
namespace App
{
    internal sealed class MulticastDelegateTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(MulticastDelegate).TypeHandle;
    }
}
