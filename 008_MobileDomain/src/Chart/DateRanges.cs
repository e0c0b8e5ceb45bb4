/*
 * Preset chart date spans from one day to five years; Day1 is zero.
 */
namespace Mobile.Domain.Chart;

public enum DateRanges
{
	Day1,
	Day5,
	Month1,
	Month3,
	Month6,
	Year1,
	Year5
}
