/*
 * Holds one static, untyped slot shared process-wide, null until assigned.
 */
namespace App
{
    internal sealed class ObjectHolder
    {
        internal static object Value;
    }
}
