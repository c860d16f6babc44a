/*
 * Hard-casts an object to StorageItem, and other types throw InvalidCastException.
 */
namespace App
{
    internal sealed class StoreItemCast
    {
        internal static StorageItem Cast(object value) => (StorageItem)value;
    }
}
