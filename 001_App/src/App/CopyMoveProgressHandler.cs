/*
 * Defines the callback shape for copy or move progress reports, using AlphaFS result and reason
 * types.
 */
using Alphaleonis.Win32.Filesystem;

namespace App
{
    /// <summary>
    /// Sizes and byte counts are longs, so files over 2 GB report without overflow.
    /// </summary>
    internal delegate CopyMoveProgressResult CopyMoveProgressHandler(long totalFileSize, long totalBytesTransferred, long streamSize, long streamBytesTransferred, int streamNumber, CopyMoveProgressCallbackReason callbackReason, object userData);
}
