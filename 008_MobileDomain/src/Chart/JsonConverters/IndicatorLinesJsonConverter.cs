/*
 * Converts a map from indicator line names to IndicatorLineJson to and from a JSON object whose
 * property names are the keys and whose values are the serialized lines.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Chart.JsonConverters;

public class IndicatorLinesJsonConverter : JsonConverter<Dictionary<string, IndicatorLineJson>?>
{
    public override Dictionary<string, IndicatorLineJson>? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        var jsonObject = JsonElement.ParseValue(ref reader);

        // Any non-object value, including JSON null, reads as null.
        if (jsonObject.ValueKind != JsonValueKind.Object)
        {
            return null;
        }

        var result = new Dictionary<string, IndicatorLineJson>();

        foreach (var property in jsonObject.EnumerateObject())
        {
            // Dictionary.Add throws if the JSON repeats a property name.
            result.Add(property.Name, property.Value.Deserialize<IndicatorLineJson>(options));
        }

        return result;
    }

    public override void Write(
        Utf8JsonWriter writer,
        Dictionary<string, IndicatorLineJson>? value,
        JsonSerializerOptions options)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();

        foreach (var pair in value)
        {
            writer.WritePropertyName(pair.Key);
            // Each line is written with the same options, so the key and value pairs written here
            // can be read back by Read.
            JsonSerializer.Serialize(writer, pair.Value, options);
        }

        writer.WriteEndObject();
    }
}
