/*
 * Pairs a point in time with an ROI already expressed as a percent.
 */
using System;

namespace Mobile.Domain.Copy.Roi;

public readonly struct Roi
{
    public Roi(DateTime dateTime, double roiValueInPercent)
    {
        DateTime = dateTime;
        RoiValueInPercent = roiValueInPercent;
    }

    public DateTime DateTime { get; }
    public double RoiValueInPercent { get; }

    /// <summary>
    /// Also true for an explicitly built value with DateTime.MinValue and 0.
    /// </summary>
    public bool IsDefault()
    {
        return DateTime == default(DateTime) && RoiValueInPercent == 0;
    }
}
