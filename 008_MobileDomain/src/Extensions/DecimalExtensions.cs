/*
 * Decimal helpers for lot-size conversions, percents and decimal-place rounding. Each rounding
 * method scales by a power of ten, applies Truncate, Ceiling or Floor, then divides back.
 */
using System;
using System.Globalization;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Extensions
{
	public static class DecimalExtensions
	{
		/// <summary>
		/// Quantity is volume divided by LotSize, and ToVolume multiplies back: volume 5000 with
		/// LotSize 100 gives 50.
		/// </summary>
		public static decimal ToQuantity(this decimal volume, ISymbol symbol) => volume / symbol.LotSize;

		public static decimal ToVolume(this decimal quantity, ISymbol symbol) => quantity.ToVolume(symbol.LotSize);
		
		private static decimal ToVolume(this decimal quantity, decimal lotSize) => quantity * lotSize;
		
		public static Size FromVolumeToSize(this decimal volume, decimal lotSize) => Size.FromVolume(volume, lotSize);
		
		/// <summary>
		/// The cast truncates toward zero: 0.125 becomes 12.5, then 12, and -0.125 becomes -12.
		/// </summary>
		public static int RateToPercent(this decimal valueInRate) => (int)(valueInRate * 100);
		
		/// <summary>
		/// 2.00m has no fractional part, since it equals its truncated value.
		/// </summary>
		public static bool HasFractionalPart(this decimal value) => value != Math.Truncate(value);
		
		/// <summary>
		/// For 1.2345 with 2 the multiplier is 100, 123.45 truncates to 123 and the result is 1.23;
		/// negatives truncate toward zero.
		/// </summary>
		public static decimal CutFractionalPart(this decimal value, int fractionalPartLength)
		{
			var integerMultiplier = Math.Pow(10, fractionalPartLength).ToInt();
			return Math.Truncate(value * integerMultiplier) / integerMultiplier;
		}
		
		public static decimal CutFractionalPartIfLengthHasValue(this decimal value, int? fractionalPartLength)
		{
			if (fractionalPartLength is null)
			{
				return value;
			}

			return value.CutFractionalPart(fractionalPartLength.Value);
		}
		
		/// <summary>
		/// The invariant string keeps the decimal's scale, so 1.50m gives 2. An integer has no
		/// separator, so SkipWhile consumes everything and the result is 0.
		/// </summary>
		public static int GetFractionalPartLength(this decimal value)
		{
			return value
				.ToString(CultureInfo.InvariantCulture)
				.SkipWhile(c => c.ToString() != CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) // skip integer part
				.Skip(1) // skip '.' symbol
				.Count(); // count fractional part length
		}
		
		/// <summary>
		/// For 1.231 with 2 decimals, 123.1 rounds up to 124, giving 1.24.
		/// </summary>
		public static decimal Ceiling(this decimal value, int decimals)
		{
			var multiplier = Math.Pow(10, decimals).ToDecimal();
			return Math.Ceiling(value * multiplier) / multiplier;
		}
		
		public static decimal Floor(this decimal value, int decimals)
		{
			var multiplier = Math.Pow(10, decimals).ToDecimal();
			return Math.Floor(value * multiplier) / multiplier;
		}

		/// <summary>
		/// Rounds away from zero: 1.231 becomes 1.24 and -1.231 becomes -1.24, while zero takes the
		/// Floor path and stays 0.
		/// </summary>
		public static decimal RoundToBiggest(this decimal value, int decimals)
		{
			if (value > 0)
			{
				return value.Ceiling(decimals);
			}

			return value.Floor(decimals);
		}

		public static decimal Truncate(this decimal value, int decimals)
		{
			var multiplier = Math.Pow(10, decimals).ToDecimal();
			return Math.Truncate(value * multiplier) / multiplier;
		}

		/// <summary>
		/// Formats the value with two decimal places, a point as decimal separator and a non-breaking space as group separator
		/// </summary>
		public static string ToStringWithSpaceAndPointSeparatorsRoundedToTwoDecimalPlaces(this decimal value) =>
		    value.ToString("N2", CultureInfo.InvariantCulture).Replace(",", "\u00A0");
	}
}
