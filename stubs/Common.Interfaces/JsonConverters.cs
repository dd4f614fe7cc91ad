// Stand-in for the suite's Common.Interfaces assembly (JSON converters): only the members Settings.dll uses.
using System;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Newtonsoft.Json;

namespace Common.Interfaces.JsonConverters
{
    /// <summary>
    /// Stores hardware by its id and resolves it back through the registered hardware manager;
    /// unknown ids (or no manager) read as null.
    /// </summary>
    public class HardwareConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(IHardware).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string id = (value as IHardware)?.Id;
            if (id == null)
            {
                writer.WriteNull();
            }
            else
            {
                writer.WriteValue(id);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            return SuiteProps.Resolve<IHardwareManager>()?.GetHardware((string)reader.Value);
        }
    }
}
