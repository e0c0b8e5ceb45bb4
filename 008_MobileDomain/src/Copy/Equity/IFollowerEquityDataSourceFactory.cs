namespace Mobile.Domain.Copy.Equity
{
    /// <summary>
    /// Creates the equity data source of one follower (investment) for one ROI period.
    /// </summary>
    public interface IFollowerEquityDataSourceFactory : IEquityDataSourceFactory
    {
    }
}
