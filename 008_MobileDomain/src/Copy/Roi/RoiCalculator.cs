/*
 * Turns per-period ROI rates into cumulative compounded ROI percentages, one per input in the same
 * order; empty input gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Extensions.Copy;

namespace Mobile.Domain.Copy.Roi;

[Export(typeof(IRoiCalculator))]
public class RoiCalculator : IRoiCalculator
{
    public IReadOnlyList<Roi> CalculateRoi(
        IEnumerable<ITimeWeightedRoi> timeWeightedRois)
    {
        return CalculateRoiInternal(timeWeightedRois).ToList();
    }

    private static IEnumerable<Roi> CalculateRoiInternal(
        IEnumerable<ITimeWeightedRoi> timeWeightedRois)
    {
        const decimal defaultRoi = -0.9999m;

        var previousRoi = default(decimal);

        foreach (var timeWeightedRoi in timeWeightedRois)
        {
            var timeRoi = timeWeightedRoi.ValueInRate;
            // Compounds onto the running total: rates 0.1 then 0.2 give 0.1, then 1.1 × 1.2 − 1 =
            // 0.32.
            var tWR = (decimal.One + previousRoi) * (decimal.One + timeRoi) - decimal.One;
            // Carrying −0.9999 instead of exactly −1 keeps later factors non-zero, while the
            // emitted point still shows −1.
            previousRoi = tWR == decimal.MinusOne ? defaultRoi : tWR;
            yield return new Roi(timeWeightedRoi.DateTime, tWR.RoiValueInRateToPercent());
        }
    }
}
