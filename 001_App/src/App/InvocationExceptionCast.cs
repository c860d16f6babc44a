/*
 * Returns value as TargetInvocationException, or null for any other type.
 */
namespace App
{
    internal sealed class InvocationExceptionCast
    {
        internal static System.Reflection.TargetInvocationException As(object value) => value as System.Reflection.TargetInvocationException;
    }
}
