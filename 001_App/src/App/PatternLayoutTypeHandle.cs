/*
 * Returns the runtime type handle of log4net's PatternLayout type.
 */
using log4net.Layout;
using System;
namespace App
{
    internal sealed class PatternLayoutTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(PatternLayout).TypeHandle;
    }
}
