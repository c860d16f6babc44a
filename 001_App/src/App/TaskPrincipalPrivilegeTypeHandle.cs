/*
 * Returns the runtime type handle of the TaskScheduler library's TaskPrincipalPrivilege type.
 */
using Microsoft.Win32.TaskScheduler;
using System;
namespace App
{
    internal sealed class TaskPrincipalPrivilegeTypeHandle
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(TaskPrincipalPrivilege).TypeHandle;
    }
}
