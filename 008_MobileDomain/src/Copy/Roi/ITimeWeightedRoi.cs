/*
 * One time-weighted ROI point: a moment and its value as a rate.
 */
using System;

namespace Mobile.Domain.Copy.Roi
{
    public interface ITimeWeightedRoi
    {
        DateTime DateTime { get; }
        decimal ValueInRate { get; }
    }
}
