using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Core
{
    /// <summary>
    /// Writes a byte[] as a JSON array of numbers instead of Base64; reads either form.
    /// </summary>
    public class ByteArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(byte[]);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null array is written as JSON null, not as an empty array.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartArray();
            // Each byte becomes a number from 0 to 255, so { 1, 255 } is written as [1,255].
            foreach (var b in (byte[])value)
                writer.WriteValue(b);
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;
                case JsonToken.String:
                    // A string is read as Base64, the form Newtonsoft writes for byte[] by
                    // default.
                    return Convert.FromBase64String((string)reader.Value);
                default:
                    // Any other token is loaded as an array of numbers, and an empty array gives
                    // an empty byte[].
                    return JArray.Load(reader).Select(t => (byte)t).ToArray();
            }
        }
    }
}
