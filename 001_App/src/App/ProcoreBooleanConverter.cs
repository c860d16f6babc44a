using System;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Reads a flag the service sends as a JSON boolean, a number (0 or not) or text ("true",
    /// "false", "1", "0"); writes it back as a JSON boolean.
    /// </summary>
    internal sealed class BooleanConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Boolean:
                    return (bool)reader.Value;
                case JsonToken.Integer:
                    return Convert.ToInt64(reader.Value) != 0;
                case JsonToken.String:
                    string text = ((string)reader.Value).Trim();
                    return text == "1" || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
                default:
                    return false;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value);
        }
    }
}
