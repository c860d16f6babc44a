/*
 * Wraps JavaScriptSerializer: blank input yields default(T), malformed input throws, and a helper
 * turns any object into text.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;

namespace App
{
    /// <summary>
    /// JSONSerialisation
    /// </summary>
    internal static class JsonHelper
    {
        /// <summary>
        /// Failure is reported by returning false instead of throwing, and o is then default(T).
        /// </summary>
        private static bool TryDeserializeFromString<T>(string objString, out T o)
        {
            o = default(T);
            try
            {
                JavaScriptSerializer _jss = new JavaScriptSerializer();
                // Raises the accepted JSON length to the largest value the serializer allows.
                _jss.MaxJsonLength = Int32.MaxValue;
                o = _jss.Deserialize<T>(objString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static T Deserialize<T>(string objString)
        {
            // An empty or whitespace-only string returns default(T) without parsing, so for
            // reference types it returns null.
            if (string.IsNullOrWhiteSpace(objString))
                return default(T);

            if (!TryDeserializeFromString<T>(objString, out T obj))
            {
                // The message includes the whole input string and the target type.
                throw new Exception("JSONSerialisation.DeserializeFromString failed: " + objString + " Type: " + typeof(T));
            }
            return obj;
        }

        /// <summary>
        /// cast some value to string
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        internal static string ToStringOrEmpty(object val)
        {
            if (val != null)
                return val.ToString();

            // A null value yields the text "null", not an empty string.
            return "null";
        }
    }
}
