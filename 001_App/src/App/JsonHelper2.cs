using System;
using System.Web.Script.Serialization;

namespace App
{
    static class JsonHelper2
    {

        /// <summary>
        /// Reports success or failure through the return value and never throws; on any exception
        /// result stays at its default.
        /// </summary>
        static bool TryDeserialize<T>(string json, out T result)
        {
            result = default;
            try
            {
                JavaScriptSerializer serializer = JavaScriptSerializerFactory.Invoke();
                MaxJsonLengthSetter.Call(serializer, ConstantTable.Get(74112));
                result = serializer.Deserialize<T>(json);
                return ConstantTable.Get(74116) != 0;
            }
            catch (Exception)
            {
                return ConstantTable.Get(74120) != 0;
            }
        }

        internal static T Deserialize<T>(string json)
        {
            // Input that this check accepts yields the default of T without attempting to parse.
            if (StringNullOrEmptyChecker.Invoke(json))
            {
                return default;
            }
            if (TryDeserialize<T>(json, out T value))
            {
                return value;
            }
            // Unlike TryDeserialize, a parse failure here surfaces as an exception carrying the
            // JSON text and the target type.
            throw ExceptionFactory.Invoke(InstanceHolder1332.Format(StringTable.Get(226726), json, ReflectionHelper.Invoke(typeof(T).TypeHandle)));
        }

        internal static string ToStringOrEmpty(object value)
        {
            if (value != null)
            {
                return JsonSerializer3.Invoke(value);
            }
            return StringTable.Get(4618);
        }
    }
}
