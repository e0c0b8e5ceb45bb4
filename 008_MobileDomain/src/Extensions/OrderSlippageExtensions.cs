/*
 * Converts slippage between pips and points using PointDigits.
 */
using System;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Extensions
{
	public static class OrderSlippageExtensions
	{
		/// <summary>
		/// With PointDigits 1, 2.5 pips become 25 points.
		/// </summary>
		public static decimal ToMarketRangePoints(this decimal pips, DigitsInfo digitsInfo) =>
			pips * (decimal)Math.Pow(10, digitsInfo.PointDigits);

		public static decimal ToMarketRangePips(this int points, DigitsInfo digitsInfo)
		{
			var digits = digitsInfo.PointDigits;
			// With PointDigits 1, 25 points become 2.5, rounded to that many digits.
			return Math.Round(points / (decimal)Math.Pow(10, digits), digits);
		}
	}
}
