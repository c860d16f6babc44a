/*
 * Allocates a Result<bool, long> array of count default elements, and a negative count throws
 * OverflowException.
 */
namespace App
{
    internal sealed class FlagSizePairArrayFactory
    {
        internal static Result<bool, long>[] Create(int count) => new Result<bool, long>[count];
    }
}
