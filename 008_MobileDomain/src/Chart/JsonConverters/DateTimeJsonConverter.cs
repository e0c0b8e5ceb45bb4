/*
 * Converts nullable DateTime values to and from a JSON number of milliseconds counted from
 * UnixTimeFormatHelper.Min, with null mapped to JSON null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Tools.Time;

namespace Mobile.Domain.Chart.JsonConverters;

public class DateTimeJsonConverter : JsonConverter<DateTime?>
{
    public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // The whole value is consumed first, so a string, object or null token is skipped cleanly
        // and read as null.
        var jsonObject = JsonElement.ParseValue(ref reader);

        if (jsonObject.ValueKind != JsonValueKind.Number)
        {
            return null;
        }

        // For example, 1500 becomes Min plus 1.5 seconds; Write reverses this with
        // TotalMilliseconds.
        return UnixTimeFormatHelper.Min
            .AddMilliseconds(jsonObject.GetDouble());
    }

    public override void Write(
        Utf8JsonWriter writer,
        DateTime? value,
        JsonSerializerOptions options)
    {
        var milliseconds = value == null
            ? (double?)null
            : (value.Value - UnixTimeFormatHelper.Min).TotalMilliseconds;

        if (milliseconds.HasValue)
        {
            writer.WriteNumberValue(milliseconds.Value);
        }
        else
        {
            writer.WriteNullValue();
        }
    }
}
