/*
 * Exposes a single read-only ProxyListUrl string.
 */
namespace Mobile.Infrastructure.Connection.BestProxy
{
    public interface IBpaUrlProvider
    {
        string ProxyListUrl { get; }
    }
}
