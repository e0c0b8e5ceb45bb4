/*
 * Formatting and size helpers for plain numbers.
 */
using System.Globalization;
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Extensions
{
	public static class NumericExtensions
	{
		public static string Format(this double value, int digits) =>
			digits != -1 ? value.ToString("F" + digits, CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture);

		public static Size FromVolumeToSize(this int volume, decimal lotSize) => Size.FromVolume(volume, lotSize);
	}
}
