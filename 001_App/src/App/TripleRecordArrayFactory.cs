/*
 * Allocates a ResourceKey<string, string, string> array of count default elements, and a negative
 * count throws OverflowException.
 */
namespace App
{
    internal sealed class TripleRecordArrayFactory
    {
        internal static ResourceKey<string, string, string>[] Create(int count) => new ResourceKey<string, string, string>[count];
    }
}
