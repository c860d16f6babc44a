using System;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// Zero and -1 both count as invalid handles and are never passed to CloseHandle.
    /// </summary>
    [SecurityCritical]
    internal sealed class ConnectionHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public ConnectionHandle() : base(true) { }

        /// <summary>
        /// Support ConnectionHandle object to take ownership of an already-existing resource.
        /// </summary>
        /// <param name="handle">A pre-existing handle to use.</param>
        /// <param name="ownsHandle">Will the ConnectionHandle free the handle?</param>
        public ConnectionHandle(IntPtr handle, bool ownsHandle) : base(ownsHandle)
        {
            // When ownsHandle is false, ReleaseHandle is not called and the caller stays
            // responsible for closing the handle.
            SetHandle(handle);
        }
        protected override bool ReleaseHandle()
        {
            return NativeMethods.CloseHandle(handle);
        }
    }
}
