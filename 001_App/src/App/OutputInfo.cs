using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// The native struct IOutputProvider.GetOutput fills; no code reads a field of it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct OutputInfo
    {
    }
}
