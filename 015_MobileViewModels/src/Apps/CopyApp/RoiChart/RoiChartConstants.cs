using Mobile.Domain.Copy.Roi;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

public static class RoiChartConstants
{
    /// <summary>
    /// The period an extended ROI or equity chart opens with when nothing else is asked for: the
    /// whole history.
    /// </summary>
    public const StrategyRoiPeriod DefaultExtendedRoiChartStatisticPeriod = StrategyRoiPeriod.All;
}
