/*
 * Imports a COM interface based on IUnknown, where member order defines the vtable slots, so
 * reordering the methods breaks calls.
 */
using System.Runtime.InteropServices;
using System.Security;
namespace App
{
    [ComImport]
    [Guid("839D7762-5121-4009-9234-4F0D19394F04")]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellNotifier
    {
        /// <summary>
        /// Marshals target as an IUnknown pointer and value as a BSTR.
        /// </summary>
        void SetValue([In] [MarshalAs(UnmanagedType.IUnknown)] object target, [In] [MarshalAs(UnmanagedType.BStr)] string value);
        void GetStatus([MarshalAs(UnmanagedType.Error)] out int status);
        void Refresh();
        void Close();
    }
}
