/*
 * Reads and writes a JSON array of chart drawings whose elements are different DrawingBaseJson
 * subclasses. Read matches each element's typeName property case-insensitively to pick the
 * DrawingType, then deserializes the element as that type's concrete class. Write serializes each
 * drawing by its runtime type, so subclass properties survive. Elements that cannot be identified
 * are dropped instead of failing the whole list.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;

namespace Mobile.Domain.Chart.JsonConverters;

public class DrawingJsonConverter : JsonConverter<List<DrawingBaseJson>>
{
    public override List<DrawingBaseJson> Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // Parsing the whole value first consumes it from the reader, which is needed even when the
        // result is discarded.
        var jsonArray = JsonElement.ParseValue(ref reader);

        // Any non-array value, including JSON null, gives null rather than an empty list.
        if (jsonArray.ValueKind != JsonValueKind.Array)
        {
            return null;
        }

        var result = new List<DrawingBaseJson>();

        foreach (var jo in jsonArray.EnumerateArray())
        {
            // Non-object entries and objects without a typeName key are skipped, so the result may
            // hold fewer drawings than the array.
            if (jo.ValueKind != JsonValueKind.Object || !jo.TryGetPropertyCaseInsensitive(
                    "typeName", out var typeNameElement))
            {
                continue;
            }

            // An unknown name is skipped. GetString throws if typeName holds a number or another
            // non-string value, and Enum.TryParse also accepts numeric strings.
            if (!Enum.TryParse<DrawingType>(typeNameElement.GetString(), out var drawingType))
            {
                continue;
            }

            // The element is deserialized again with the same options, so other converters
            // registered there apply to its fields.
            var drawing = DeserializeDrawing(options, drawingType, jo);
            result.Add(drawing);
        }

        return result;
    }

    private static DrawingBaseJson DeserializeDrawing(JsonSerializerOptions options, DrawingType type, JsonElement jo)
    {
        // Each DrawingType maps to its own Json class; a type with no case yields null, which Read
        // adds to the list as is.
        return type switch
        {
            DrawingType.Text => jo.Deserialize<TextDrawingJson>(options),
            DrawingType.FibonacciRetracement => jo.Deserialize<FibonacciRetracementDrawingJson>(options),
            DrawingType.TrendLine => jo.Deserialize<TrendLineDrawingJson>(options),
            DrawingType.HorizontalLine => jo.Deserialize<HorizontalLineDrawingJson>(options),
            DrawingType.VerticalLine => jo.Deserialize<VerticalLineDrawingJson>(options),
            DrawingType.RayLine => jo.Deserialize<RayLineDrawingJson>(options),
            DrawingType.ArrowLine => jo.Deserialize<ArrowLineDrawingJson>(options),
            DrawingType.AndrewsPitchfork => jo.Deserialize<AndrewsPitchforkDrawingJson>(options),
            DrawingType.SchiffPitchfork => jo.Deserialize<SchiffPitchforkDrawingJson>(options),
            DrawingType.ModifiedSchiffPitchfork => jo.Deserialize<ModifiedSchiffPitchforkDrawingJson>(options),
            DrawingType.FibonacciFan => jo.Deserialize<FibonacciFanDrawingJson>(options),
            DrawingType.FibonacciTimezones => jo.Deserialize<FibonacciTimezonesDrawingJson>(options),
            DrawingType.FibonacciExpansion => jo.Deserialize<FibonacciExpansionDrawingJson>(options),
            DrawingType.FibonacciArc => jo.Deserialize<FibonacciArcDrawingJson>(options),
            DrawingType.EquidistantChannel => jo.Deserialize<EquidistantChannelDrawingJson>(options),
            DrawingType.Rectangle => jo.Deserialize<RectangleDrawingJson>(options),
            DrawingType.Triangle => jo.Deserialize<TriangleDrawingJson>(options),
            DrawingType.Ellipse => jo.Deserialize<EllipseDrawingJson>(options),
            DrawingType.UpArrow => jo.Deserialize<UpArrowDrawingJson>(options),
            DrawingType.DownArrow => jo.Deserialize<DownArrowDrawingJson>(options),
            DrawingType.Circle => jo.Deserialize<CircleDrawingJson>(options),
            DrawingType.Square => jo.Deserialize<SquareDrawingJson>(options),
            DrawingType.Diamond => jo.Deserialize<DiamondDrawingJson>(options),
            DrawingType.Star => jo.Deserialize<StarDrawingJson>(options),
            DrawingType.UpTriangle => jo.Deserialize<UpTriangleDrawingJson>(options),
            DrawingType.DownTriangle => jo.Deserialize<DownTriangleDrawingJson>(options),
            DrawingType.PencilWeb => jo.Deserialize<PencilWebDrawingJson>(options),
            DrawingType.PencilDesktop => jo.Deserialize<PencilDesktopDrawingJson>(options),
            DrawingType.RiskReward => jo.Deserialize<RiskRewardDrawingJson>(options),
            _ => null,
        };
    }

    public override void Write(
        Utf8JsonWriter writer,
        List<DrawingBaseJson>? value,
        JsonSerializerOptions options)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartArray();

        foreach (var drawingJson in value)
        {
            // Passing drawingJson.GetType() instead of the declared base type makes
            // System.Text.Json write the subclass's own properties.
            JsonSerializer.Serialize(writer, drawingJson, drawingJson.GetType(), options);
        }

        writer.WriteEndArray();
    }
}
