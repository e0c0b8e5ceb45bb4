using System;
using System.Globalization;
using Core.Container;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>
/// The inverted rate keeps as many significant digits as the quote it comes from, so it is as
/// precise as the original: 1.08345 (6 digits) gives 0.922977 and 151.234 gives 0.00661227.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IInvertedRateFormatService))]
public class InvertedRateFormatService : IInvertedRateFormatService
{
	public string? FormatInverted(Quote quote)
	{
		if (quote.Value == 0)
			return null;

		var inverted = 1m / quote.Value;
		var significantDigits = CountSignificantDigits(quote.Value, Math.Max(quote.DigitsInfo.Digits, 0));
		// The position of the leading digit of the inverse: 0 for 1.x, -2 for 0.00x, 1 for 10.x.
		var leadingDigitExponent = (int)Math.Floor(Math.Log10((double)Math.Abs(inverted)));
		var decimals = Math.Clamp(significantDigits - leadingDigitExponent - 1, 0, 20);
		return Math.Round(inverted, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture);
	}

	private static int CountSignificantDigits(decimal value, int decimals)
	{
		var digits = Math.Round(Math.Abs(value), decimals)
			.ToString("F" + decimals, CultureInfo.InvariantCulture)
			.Replace(".", string.Empty)
			.TrimStart('0');
		return Math.Max(digits.Length, 1);
	}
}
