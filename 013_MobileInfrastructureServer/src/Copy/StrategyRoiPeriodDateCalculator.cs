using Core.Container;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Server.Copy;

/// <summary>
/// Counts back whole days, weeks, months or years from the end date. All (all time) has no fixed
/// length; the callers take the provider's start for it, so here it counts back nothing.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStrategyRoiPeriodDateCalculator))]
public class StrategyRoiPeriodDateCalculator : IStrategyRoiPeriodDateCalculator
{
    public DateTime CalculateStartDate( DateTime endDate, StrategyRoiPeriod period ) => period switch
    {
        StrategyRoiPeriod.OneDay => endDate.AddDays( -1 ),
        StrategyRoiPeriod.OneWeek => endDate.AddDays( -7 ),
        StrategyRoiPeriod.OneMonth => endDate.AddMonths( -1 ),
        StrategyRoiPeriod.ThreeMonths => endDate.AddMonths( -3 ),
        StrategyRoiPeriod.SixMonths => endDate.AddMonths( -6 ),
        StrategyRoiPeriod.OneYear => endDate.AddYears( -1 ),
        _ => endDate,
    };
}
