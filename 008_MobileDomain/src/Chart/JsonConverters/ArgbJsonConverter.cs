/*
 * Read chooses a path from the JSON token type: a number goes through FromUInt, a string goes
 * through Parse, and any other token is skipped and read as null. Write emits eight upper-case hex
 * digits or a JSON null. Parse is public and static, so colour text can also be parsed outside
 * JSON.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Tools.System;

namespace Mobile.Domain.Chart.JsonConverters;

/// <summary>
/// Stores a colour as "#AARRGGBB" text. Reads that form, "#RRGGBB" (opaque), "rgb(r, g, b)",
/// "rgba(r, g, b, a)" with a from 0 to 1, and a number holding 0xAARRGGBB. Anything else reads as
/// null.
/// </summary>
public class ArgbJsonConverter : JsonConverter<Argb?>
{
	/// <summary>
	/// When this is true, a JSON null token reaches Read, which returns null from its default
	/// branch, and a null value reaches Write.
	/// </summary>
	public override bool HandleNull => true;

	public override Argb? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		switch (reader.TokenType)
		{
			// A negative, fractional or too large number fails TryGetUInt32 and drops to the
			// default branch, so it reads as null.
			case JsonTokenType.Number when reader.TryGetUInt32(out var value):
				return FromUInt(value);
			case JsonTokenType.String:
				return Parse(reader.GetString());
			default:
				reader.Skip();
				return null;
		}
	}

	public override void Write(Utf8JsonWriter writer, Argb? value, JsonSerializerOptions options)
	{
		if (value is not { } argb)
		{
			writer.WriteNullValue();
			return;
		}

		// Example: A 255, R 16, G 32, B 48 is written as "#FF102030".
		writer.WriteStringValue($"#{argb.A:X2}{argb.R:X2}{argb.G:X2}{argb.B:X2}");
	}

	public static Argb? Parse(string? text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return null;
		}

		text = text.Trim();

		if (text.StartsWith('#'))
		{
			var hex = text[1..];
			if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
			{
				return null;
			}

			// Six digits get an opaque alpha, so "#102030" becomes 0xFF102030; any other length,
			// such as the three-digit short form "#abc", gives null.
			return hex.Length switch
			{
				6 => FromUInt(0xFF000000 | value),
				8 => FromUInt(value),
				_ => null
			};
		}

		var open = text.IndexOf('(');
		var close = text.LastIndexOf(')');
		if (open < 0 || close < open)
		{
			return null;
		}

		// The name is matched without regard to case, and text after the last ')' is ignored, so
		// "RGB(1,2,3)x" still parses.
		var function = text[..open].Trim().ToLowerInvariant();
		var parts = text[(open + 1)..close].Split(',', StringSplitOptions.TrimEntries);

		if (function == "rgb" && parts.Length == 3
			&& TryParseByte(parts[0], out var r) && TryParseByte(parts[1], out var g) && TryParseByte(parts[2], out var b))
		{
			return Argb.From(255, r, g, b);
		}

		if (function == "rgba" && parts.Length == 4
			&& TryParseByte(parts[0], out r) && TryParseByte(parts[1], out g) && TryParseByte(parts[2], out b)
			&& double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var alpha)
			&& alpha is >= 0 and <= 1)
		{
			// Example: "rgba(16, 32, 48, 0.5)" gives 0.5 * 255 = 127.5, which Math.Round takes to
			// the even value 128, so alpha is 0x80.
			return Argb.From((byte)Math.Round(alpha * 255), r, g, b);
		}

		return null;
	}

	/// <summary>
	/// Alpha sits in the top byte, followed by red, green and blue; 0x80102030 gives A 128, R 16, G
	/// 32, B 48.
	/// </summary>
	private static Argb FromUInt(uint value) =>
		Argb.From((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);

	private static bool TryParseByte(string text, out byte value) =>
		byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
}
