/*
 * Holds one period's ROI as a plain rate, for example 0.05 for 5%, which RoiCalculator compounds.
 */
using System;

namespace Mobile.Domain.Copy.Roi;

public class TimeWeightedRoi : ITimeWeightedRoi
{
	public TimeWeightedRoi(DateTime dateTime, decimal value)
	{
		DateTime = dateTime;
		ValueInRate = value;
	}

	public DateTime DateTime { get; }
	public decimal ValueInRate { get; }
}
