/*
 * Returns the runtime type handle of the PageRecord type.
 */
using System;
namespace App
{
    internal sealed class PageRecordTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(PageRecord).TypeHandle;
    }
}
