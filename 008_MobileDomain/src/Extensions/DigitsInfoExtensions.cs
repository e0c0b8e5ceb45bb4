/*
 * Rounds a double price using the decimal overload of DigitsInfo.RoundPrice, converting to decimal
 * and back to a nullable double.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Symbols;


namespace Mobile.Domain.Extensions
{
	public static class DigitsInfoExtensions
	{
		public static double? RoundPrice(this DigitsInfo digitsInfo, double price) =>
			digitsInfo.RoundPrice(price.ToDecimal()).ToDouble();
	}
}
