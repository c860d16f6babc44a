namespace App
{
    internal sealed class FlagSizePairArrayFactory
    {
        /// <summary>
        /// Negative count throws OverflowException; zero count yields an empty array.
        /// </summary>
        internal static UploadChunk<bool, long>[] Create(int count) => new UploadChunk<bool, long>[count];
    }
}
