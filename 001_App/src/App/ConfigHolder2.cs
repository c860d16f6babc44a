/*
 * Holds one static, mutable FolderItem shared process-wide, default until assigned.
 */
namespace App
{
    internal sealed class ConfigHolder2
    {
        internal static FolderItem Value;
    }
}
