// Stand-in for the Quirco framework (Quirco.Common): writes an array as a plain JSON array, without
// the type wrapper ("$type"/"$values") that type name handling puts around it, and reads either form.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quirco.Common.Infrastructure.Serialization
{
    public class IgnoreArrayTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsArray;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var item in (IEnumerable)value)
                serializer.Serialize(writer, item);
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var token = JToken.Load(reader);
            var items = token.Type == JTokenType.Object ? token["$values"] : token;
            var elementType = objectType.GetElementType();
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            if (items != null)
                foreach (var item in items)
                    list.Add(item.ToObject(elementType, serializer));
            var result = Array.CreateInstance(elementType, list.Count);
            list.CopyTo(result, 0);
            return result;
        }
    }
}
