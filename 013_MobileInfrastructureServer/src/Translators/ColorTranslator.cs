/*
 * Parses a hex color such as "1A2B3C" into an opaque Argb (red 26, green 43, blue 60); characters
 * after the sixth are ignored.
 */
using System.Globalization;
using Core.Tools.System;

namespace Mobile.Infrastructure.Server.Translators;

public static class ColorTranslator
{
	public static Argb ToColor(this string stringHexColor)
	{
		byte red = byte.Parse(stringHexColor.Substring(0, 2), NumberStyles.HexNumber);
		byte green = byte.Parse(stringHexColor.Substring(2, 2), NumberStyles.HexNumber);
		byte blue = byte.Parse(stringHexColor.Substring(4, 2), NumberStyles.HexNumber);
		return Argb.From(255, red, green, blue);
	}
}
