/*
 * Declares a COM IUnknown enumerator, called from managed code, that pages through items via Next,
 * Skip, Reset and Clone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace App
{
    [SuppressUnmanagedCodeSecurity]
    [Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IItemEnumerator
    {
        /// <summary>
        /// PreserveSig makes Next return the raw HRESULT rather than throwing, so callers must
        /// check it themselves.
        /// </summary>
        [PreserveSig]
        int Next([In] uint count, out IntPtr items, out uint fetched);
        void Skip([In] uint count);
        void Reset();
        [return: MarshalAs(UnmanagedType.Interface)]
        IItemEnumerator Clone();
    }
}
