/*
 * Imports a COM interface based on IUnknown, whose single method hands back an OutputInfo through
 * an out parameter.
 */
using System.Runtime.InteropServices;
using System.Security;
namespace App
{
    [ComImport]
    [Guid("79427A2B-F895-40e0-BE79-B57DC82ED231")]
    [SuppressUnmanagedCodeSecurity]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOutputProvider
    {
        void GetOutput(out OutputInfo output);
    }
}
