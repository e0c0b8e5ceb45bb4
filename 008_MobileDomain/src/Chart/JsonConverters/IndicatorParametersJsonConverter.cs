/*
 * Converts indicator parameters between a JSON object and a string-keyed dictionary of plain
 * values. Read turns each property into an int, long, double, bool, string or null, and logs and
 * omits anything else, such as arrays or nested objects. Write emits each value according to its
 * runtime type.
 */
using Core.Tools.Application.Instrumentation.Log;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonConverters;

public class IndicatorParametersJsonConverter : JsonConverter<Dictionary<string, object?>>
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(IndicatorParametersJsonConverter));

    public override Dictionary<string, object?>? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        var jsonObject = JsonElement.ParseValue(ref reader);

        // A non-object value, including JSON null, reads as null instead of an empty map.
        if (jsonObject.ValueKind != JsonValueKind.Object)
        {
            return null;
        }

        var result = new Dictionary<string, object?>();

        // Repeated property names make Dictionary.Add throw, since every branch uses Add.
        foreach (var property in jsonObject.EnumerateObject())
        {
            switch (property.Value.ValueKind)
            {
                case JsonValueKind.Number:
                {
                    // The narrowest type is tried first: 5 reads as int, 3000000000 overflows int
                    // and reads as long, and 1.5 fails both integer reads and becomes double.
                    if (property.Value.TryGetInt32(out var i))
                    {
                        result.Add(property.Name, i);
                    }
                    else if (property.Value.TryGetInt64(out var l))
                    {
                        result.Add(property.Name, l);
                    }
                    else if (property.Value.TryGetDouble(out var d))
                    {
                        result.Add(property.Name, d);
                    }
                    else
                    {
                        // A number that none of the three reads can represent is logged and left
                        // out of the result.
                        _logger.Info($"Type {property.Value}");
                        _logger.DevError("Unsupported number value");
                    }

                    break;
                }
                case JsonValueKind.False:
                    result.Add(property.Name, false);
                    break;
                case JsonValueKind.True:
                    result.Add(property.Name, true);
                    break;
                case JsonValueKind.Null:
                    result.Add(property.Name, null);
                    break;
                case JsonValueKind.String:
                    result.Add(property.Name, property.Value.GetString());
                    break;
                // Arrays and objects land here and are omitted after logging.
                default:
                    _logger.Info($"Type {property.Value.ValueKind}");
                    _logger.DevError("Unsupported indicator parameter type");
                    break;
            }
        }

        return result;
    }

    public override void Write(
        Utf8JsonWriter writer,
        Dictionary<string, object?>? value,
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
            // Values are typed object, so the serializer uses each value's runtime type: an int is
            // written as a number and null as JSON null.
            JsonSerializer.Serialize(writer, pair.Value, options);
        }

        writer.WriteEndObject();
    }
}
