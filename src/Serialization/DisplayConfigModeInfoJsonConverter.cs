/*
 * Converts DisplayConfigModeInfo to and from a JSON object, handing the nested adapter id, info
 * type and mode payloads to the source-generated DisplayProfileJsonContext type info. Write emits
 * id, adapterId and infoType, then only the mode payload that matches infoType. Read accepts
 * properties in any order, skips unknown ones, and leaves absent ones as new
 * DisplayConfigModeInfo() created them.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using MonitorSwitcher.Core.Configuration;
using static MonitorSwitcher.Core.Interop.CCDWrapper;

namespace MonitorSwitcher.Core.Serialization
{
    internal sealed class DisplayConfigModeInfoJsonConverter : JsonConverter<DisplayConfigModeInfo>
    {
        public override DisplayConfigModeInfo Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The reader arrives on the value's first token, so any non-object value, including a
            // JSON null, is rejected here.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Expected StartObject for DisplayConfigModeInfo");
            }

            var result = new DisplayConfigModeInfo();

            // Each nested value is consumed whole by Deserialize, GetUInt32 or Skip, so the first
            // EndObject seen at this level closes this object.
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    return result;
                }

                if (reader.TokenType != JsonTokenType.PropertyName)
                {
                    throw new JsonException();
                }

                string? propertyName = reader.GetString();
                // Deserialize, GetUInt32 and Skip all expect the reader to sit on the value's
                // first token, not on the property name.
                reader.Read(); // Move to the value

                switch (propertyName)
                {
                    case "id":
                        result.id = reader.GetUInt32();
                        break;
                    case "adapterId":
                        result.adapterId = JsonSerializer.Deserialize(ref reader, DisplayProfileJsonContext.Default.LUID);
                        break;
                    case "infoType":
                        result.infoType = JsonSerializer.Deserialize(ref reader, DisplayProfileJsonContext.Default.DisplayConfigModeInfoType);
                        break;
                    case "targetMode":
                        result.targetMode = JsonSerializer.Deserialize(ref reader, DisplayProfileJsonContext.Default.DisplayConfigTargetMode);
                        break;
                    case "sourceMode":
                        result.sourceMode = JsonSerializer.Deserialize(ref reader, DisplayProfileJsonContext.Default.DisplayConfigSourceMode);
                        break;
                    default:
                        // Skip consumes the entire value, nested objects and arrays included, so
                        // unknown properties cannot desynchronize the loop.
                        reader.Skip();
                        break;
                }
            }

            // Reached only when the input runs out before this object's closing brace.
            throw new JsonException("Unexpected end of JSON while reading DisplayConfigModeInfo");
        }

        public override void Write(Utf8JsonWriter writer, DisplayConfigModeInfo value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            writer.WriteNumber("id", value.id);

            writer.WritePropertyName("adapterId");
            JsonSerializer.Serialize(writer, value.adapterId, DisplayProfileJsonContext.Default.LUID);

            writer.WritePropertyName("infoType");
            JsonSerializer.Serialize(writer, value.infoType, DisplayProfileJsonContext.Default.DisplayConfigModeInfoType);

            // When infoType is neither Target nor Source, no mode payload is written, and reading
            // such JSON leaves both mode fields at their initial values.
            if (value.infoType == DisplayConfigModeInfoType.Target)
            {
                writer.WritePropertyName("targetMode");
                JsonSerializer.Serialize(writer, value.targetMode, DisplayProfileJsonContext.Default.DisplayConfigTargetMode);
            }
            else if (value.infoType == DisplayConfigModeInfoType.Source)
            {
                writer.WritePropertyName("sourceMode");
                JsonSerializer.Serialize(writer, value.sourceMode, DisplayProfileJsonContext.Default.DisplayConfigSourceMode);
            }

            writer.WriteEndObject();
        }
    }
}
