using System;

namespace App
{
    using System.Web.Script.Serialization;

    /// <summary>
    /// Deserialization helper.
    /// </summary>
    internal static class JsonHelper4
    {
        /// <summary>
        /// Tries to deserialize json without throwing an exception.
        /// </summary>
        /// <typeparam name="T">Type of json object.</typeparam>
        /// <param name="json">Object to deserialize.</param>
        /// <param name="result">Result to save if conversion is successful.</param>
        /// <returns>True if object was deserialized successfully, false if there was an error.</returns>
        private static bool TryDeserialize<T>(string json, out T result)
        {
            // result must be assigned before any exception, since it is an out parameter.
            result = default(T);
            try
            {
                // A fresh serializer per call, configured before use; its setting from
                // FeatureFlags applies to every call.
                var serializer = JavaScriptSerializerFactory.Create();
                MaxJsonLengthSetter.Configure(serializer, FeatureFlags.Get(63208));
                // Any exception from configuring or deserializing is swallowed and reported
                // through the return value instead.
                result = serializer.Deserialize<T>(json);
                return FeatureFlags.Get(63212) != 0;
            }
            catch (Exception)
            {
                return FeatureFlags.Get(63216) != 0;
            }
        }

        /// <summary>
        /// Deserializes json object. Returns default <typeparamref name="T"/> for empty input and throws if deserialization was not successful.
        /// </summary>
        /// <typeparam name="T">Type of json object.</typeparam>
        /// <param name="json">String with json object.</param>
        /// <returns>String with json object converted to specified type.</returns>
        internal static T Deserialize<T>(string json)
        {
            // Null or empty json yields default(T) rather than an error, so callers must handle a
            // null or zero result.
            if (StringNullOrEmptyChecker.IsNullOrEmpty(json))
            {
                return default(T);
            }

            T result;
            if (TryDeserialize<T>(json, out result))
            {
                return result;
            }

            // The message carries the full json and the target type, so large or sensitive input
            // ends up in the exception text.
            throw ExceptionFactory.Create(InstanceHolder1332.Format(
                StringTable2.Get(226726),
                json,
                TypeResolver2.GetTypeFromHandle(typeof(T).TypeHandle)));
        }

        /// <summary>
        /// Returns string with data in fitting format.
        /// </summary>
        /// <param name="value">Object that has to be returned in fitting format.</param>
        /// <returns>String with data in fitting format.</returns>
        internal static string ObjectToString(object value)
        {
            // Null is mapped to a fixed string from StringTable2 instead of being passed to the
            // serializer.
            if (value != null)
            {
                return JsonSerializer3.Serialize(value);
            }

            return StringTable2.Get(4618);
        }
    }
}
