/*
 * Wraps any single value, including null, in a one-element array.
 */
namespace Talnelia.Autodesk.Vault2025
{
    public static class EntensionMethods
    {
        public static T[] ToSingleArray<T>(this T obj)
        {
            return new T[] { obj };
        }
    }
}
