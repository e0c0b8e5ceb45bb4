namespace Mobile.Domain.Copy.Equity
{
    /// <summary>
    /// Creates the equity data source of one strategy provider for one ROI period.
    /// </summary>
    public interface IStrategyProviderEquityDataSourceFactory : IEquityDataSourceFactory
    {
    }
}
