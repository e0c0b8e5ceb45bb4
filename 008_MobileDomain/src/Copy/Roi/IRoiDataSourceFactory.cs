/*
 * Creates an ROI data source for an initial period.
 */
namespace Mobile.Domain.Copy.Roi
{
    public interface IRoiDataSourceFactory
    {
        IRoiDataSource Create(StrategyRoiPeriod strategyRoiPeriod);
    }
}
