
/*
 * Extends IBpaUrlProvider with one read-only string, ProxyListUrl.
 */
namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerBpaUrlProvider : BestProxy.IBpaUrlProvider
    {
        string ProxyListUrl { get; }
    }
}
