/*
 * Computes a ROI period's start date from its end date.
 */
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Server.Copy;

public interface IStrategyRoiPeriodDateCalculator
{
    DateTime CalculateStartDate( DateTime endDate, StrategyRoiPeriod period );
}
