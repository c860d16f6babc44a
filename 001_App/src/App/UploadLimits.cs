/*
 * Holds two compile-time upload caps: a byte size and an item count.
 */
namespace App
{
    internal static class UploadLimits
    {
        /// <summary>
        /// 5242880 equals 5 × 1024 × 1024, which is 5 MiB.
        /// </summary>
        public const long MaxUploadBytes = 5242880L;
        public const int MaxUploadCount = 25;
    }
}
