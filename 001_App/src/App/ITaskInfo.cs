/*
 * Exposes a task to managed code through COM, so callers can read its name, path, author, state,
 * description and run count and can start or stop it; each string comes back as a COM BSTR that is
 * converted to a .NET string.
 */
namespace App {
    /// <summary>
    /// For an imported interface, the runtime calls members by vtable slot, so the order of the
    /// members here must match the COM interface's layout; reordering them would call the wrong
    /// method.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid(@"653758FB-7B9A-4F1E-A471-BEEB8E9B834E")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [global::System.Reflection.DefaultMember(@"InstanceGuid")]
    [global::System.Security.SuppressUnmanagedCodeSecurity]
    interface ITaskInfo {
        string Name { [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        string Path { [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        string Author { [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        global::Microsoft.Win32.TaskScheduler.TaskState State { get; }
        string Description { [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        void Start();
        void Stop();
        uint RunCount { get; }

    }
}
