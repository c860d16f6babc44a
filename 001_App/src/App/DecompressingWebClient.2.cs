using System;

namespace App
{
    internal sealed partial class DecompressingWebClient
    {
        /// <summary>
        /// GZip data starts with the bytes 1F 8B.
        /// </summary>
        private static bool IsGZip(byte[] data) => data.Length >= 2 && BitConverter.ToUInt16(data, 0) == GZipSignature;

        /// <summary>
        /// A ZIP archive starts with the local file header "PK\x03\x04".
        /// </summary>
        private static bool IsZip(byte[] data) => data.Length >= 4 && BitConverter.ToInt32(data, 0) == ZipSignature;
    }
}
