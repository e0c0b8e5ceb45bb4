using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.Settings.Json;

/// <summary>
/// Colours as the web view writes them: CSS rgba(r, g, b, a) with alpha from 0 to 1. Reading also
/// accepts every form ArgbJsonConverter reads.
/// </summary>
public class WebViewArgbJsonConverter : JsonConverter<Argb?>
{
	public override bool HandleNull => true;

	public override Argb? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		if (reader.TokenType == JsonTokenType.String)
		{
			return ArgbJsonConverter.Parse(reader.GetString());
		}

		reader.Skip();
		return null;
	}

	public override void Write(Utf8JsonWriter writer, Argb? value, JsonSerializerOptions options)
	{
		if (value is not { } argb)
		{
			writer.WriteNullValue();
			return;
		}

		var alpha = Math.Round(argb.A / 255d, 3).ToString(CultureInfo.InvariantCulture);
		writer.WriteStringValue($"rgba({argb.R}, {argb.G}, {argb.B}, {alpha})");
	}
}
