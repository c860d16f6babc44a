/*
 * Returns value as Submittal2, or null when it is not one.
 */
namespace App
{
    internal sealed class LoadResultCast
    {
        internal static Submittal2 As(object value) => value as Submittal2;
    }
}
