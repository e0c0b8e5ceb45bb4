/*
 * Turns a sequence of time-weighted ROI points into a list of ROI values.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Copy.Roi
{
    public interface IRoiCalculator
    {
        IReadOnlyList<Roi> CalculateRoi(IEnumerable<ITimeWeightedRoi> timeWeightedRois);
    }
}
