/*
 * Hard-casts to ArrayList: other types throw InvalidCastException, and null passes through.
 */
using System.Collections;
namespace App
{
    internal sealed class ArrayListCast2
    {
        internal static ArrayList Cast(object value) => (ArrayList)value;
    }
}
