/*
 * Turns a decimal rate into a percentage double; for example 0.125 becomes 12.5.
 */
using Mobile.Domain.Copy;

namespace Mobile.Domain.Extensions.Copy
{
	public static class RoiValueExtensions
	{
		public static double RoiValueInRateToPercent(this decimal valueInRate)
		{
			return (double)(valueInRate * 100);
		}
	}
}
