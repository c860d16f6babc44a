namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets records (init accessors) compile for .NET Framework 4.8, which lacks this type.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
