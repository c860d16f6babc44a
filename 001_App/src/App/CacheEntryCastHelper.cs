/*
 * Hard-casts to IIntegrationSource, throwing InvalidCastException when the object does not
 * implement it.
 */
namespace App
{
    internal sealed class CacheEntryCastHelper
    {
        internal static IIntegrationSource Cast(object value) => (IIntegrationSource)value;
    }
}
