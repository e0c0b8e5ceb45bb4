/*
 * Maps a Theme to the lowercase name used in analytics and as a URL parameter; any value other
 * than Light or Dark throws.
 */
using System;

namespace Mobile.Domain.Application.Themes
{
	public static class ThemeExtensions
	{
		public static string ToUrlParameterString(this Theme theme)
		{
			return ToAnalyticString(theme);
		}

		public static string ToAnalyticString(this Theme theme)
		{
			return theme switch
			{
				Theme.Light => "light",
				Theme.Dark => "dark",
				_ => throw new ArgumentOutOfRangeException(nameof(theme), theme, null)
			};
		}
	}
}
