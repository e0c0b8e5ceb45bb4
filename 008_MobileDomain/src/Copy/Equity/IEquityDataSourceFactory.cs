/*
 * Creates a new equity data source without arguments.
 */
namespace Mobile.Domain.Copy.Equity
{
    public interface IEquityDataSourceFactory
    {
        IEquityDataSource Create();
    }
}
